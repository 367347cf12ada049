/*
 * Main menu. It puts the logo at the top centre and the two characters at the left and right
 * edges, standing 10% up the background. Settings and Play load their scenes with click sounds,
 * and the back key quits.
 */
using UnityEngine;

public class Menu : MScene
{
    protected override void InitGui()
    {
        base.InitGui();

        GameObject Logo = GameObject.Find("Logo");
        GameObject Lchar = GameObject.Find("Pers_left");
        GameObject Rchar = GameObject.Find("Pers_right");

        Logo.transform.position = new Vector3(MApplication.instance.worldViewArea.center.x,
                            MApplication.instance.worldViewArea.yMax - Logo.renderer.bounds.extents.y * 1.1f,
                            0);
        // Characters stand 10% of the background height above its bottom, inset by 1.1 times their
        // half-width.
        Lchar.transform.position = new Vector3(MApplication.instance.worldViewArea.xMin + Lchar.renderer.bounds.extents.x * 1.1f,
                            back.renderer.bounds.min.y + back.renderer.bounds.size.y * 0.1f + Lchar.renderer.bounds.extents.y,
                            0);
        Rchar.transform.position = new Vector3(MApplication.instance.worldViewArea.xMax - Rchar.renderer.bounds.extents.x * 1.1f,
                            back.renderer.bounds.min.y + back.renderer.bounds.size.y * 0.1f + Rchar.renderer.bounds.extents.y,
                            0);

        getButton("SettingsBtn").onClick = (MButton a) => { getSound("UpSnd").play(); Application.LoadLevel("Settings"); };
        getButton("SettingsBtn").onDown = (MButton a) => { getSound("DownSnd").play(); };

        getButton("PlayBtn").onClick = (MButton a) => { getSound("UpSnd").play(); Application.LoadLevel("Levels"); };
        getButton("PlayBtn").onDown = (MButton a) => { getSound("DownSnd").play(); };

        distribToLayer();
    }

    protected override void OnBackClick()
    {
        base.OnBackClick();

        Application.Quit();
    }

}
