// Stand-in for the engine's JointMotor2D and JointAngleLimits2D: plain values.
namespace UnityEngine {
	public struct JointMotor2D {
		public float motorSpeed;
	}
	public struct JointAngleLimits2D {
		public float min, max;
	}
}
