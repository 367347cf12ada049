// Stand-in for the engine's HingeJoint2D: keeps motor, limits and angle, simulates nothing.
namespace UnityEngine {
	public class HingeJoint2D : Joint2D {
		public bool useMotor, useLimits;
		public JointMotor2D motor;
		public JointAngleLimits2D limits;
		public float jointAngle;
	}
}
