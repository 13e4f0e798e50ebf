/*
 * Each frame mirrors a linked DanceOff's ShamanPose onto four limbs, enabling exactly one of three
 * Images per limb by pose value 0, 1 or 2 and disabling the other two. Slot 2 drives
 * PiernasIzquierdas, slot 3 PiernasDerechas, slot 1 BrazoDerecho and slot 0 BrazoIzquierdo. Each
 * Image array therefore needs three entries, and ShamanPose needs four.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShamanSprites : MonoBehaviour {


    public Image[] BrazoIzquierdo;
    public Image[] BrazoDerecho;
    public Image[] PiernasIzquierdas;
    public Image[] PiernasDerechas;

    /// <summary>
    /// This is the source of the pose values. It is read every frame and never written here, so it
    /// must be assigned before Update runs.
    /// </summary>
    public DanceOff ShamanPoseArray;
	

	// Update is called once per frame
	void Update () {
        ShamanSpriteStates();
	}

    /// <summary>
    /// A value outside 0..2 matches no branch and leaves that limb's Images as they were, so a pose
    /// of 3 keeps the previous frame's Image showing.
    /// </summary>
    void ShamanSpriteStates()
    {
        //PI
        if (ShamanPoseArray.ShamanPose[2] == 0)
        {
            PiernasIzquierdas[0].enabled = true;
            PiernasIzquierdas[1].enabled = false;
            PiernasIzquierdas[2].enabled = false;
        }
        else if (ShamanPoseArray.ShamanPose[2] == 1)
        {
            PiernasIzquierdas[0].enabled = false;
            PiernasIzquierdas[1].enabled = true;
            PiernasIzquierdas[2].enabled = false;
        }
        else if (ShamanPoseArray.ShamanPose[2] == 2)
        {
            PiernasIzquierdas[0].enabled = false;
            PiernasIzquierdas[1].enabled = false;
            PiernasIzquierdas[2].enabled = true;
        }


        //PD
        if (ShamanPoseArray.ShamanPose[3] == 0)
        {
            PiernasDerechas[0].enabled = true;
            PiernasDerechas[1].enabled = false;
            PiernasDerechas[2].enabled = false;
        }
        else if (ShamanPoseArray.ShamanPose[3] == 1)
        {
            PiernasDerechas[0].enabled = false;
            PiernasDerechas[1].enabled = true;
            PiernasDerechas[2].enabled = false;
        }
        else if (ShamanPoseArray.ShamanPose[3] == 2)
        {
            PiernasDerechas[0].enabled = false;
            PiernasDerechas[1].enabled = false;
            PiernasDerechas[2].enabled = true;
        }

        //BD
        if (ShamanPoseArray.ShamanPose[1] == 0)
        {
            BrazoDerecho[0].enabled = true;
            BrazoDerecho[1].enabled = false;
            BrazoDerecho[2].enabled = false;
        }
        else if (ShamanPoseArray.ShamanPose[1] == 1)
        {
            BrazoDerecho[0].enabled = false;
            BrazoDerecho[1].enabled = true;
            BrazoDerecho[2].enabled = false;
        }
        else if (ShamanPoseArray.ShamanPose[1] == 2)
        {
            BrazoDerecho[0].enabled = false;
            BrazoDerecho[1].enabled = false;
            BrazoDerecho[2].enabled = true;
        }

        //BI
        if (ShamanPoseArray.ShamanPose[0] == 0)
        {
            // DanceOff steps slot 0 with XButton, so that button drives this limb.
            BrazoIzquierdo[0].enabled = true;
            BrazoIzquierdo[1].enabled = false;
            BrazoIzquierdo[2].enabled = false;
        }
        else if (ShamanPoseArray.ShamanPose[0] == 1)
        {
            BrazoIzquierdo[0].enabled = false;
            BrazoIzquierdo[1].enabled = true;
            BrazoIzquierdo[2].enabled = false;
        }
        else if (ShamanPoseArray.ShamanPose[0] == 2)
        {
            BrazoIzquierdo[0].enabled = false;
            BrazoIzquierdo[1].enabled = false;
            BrazoIzquierdo[2].enabled = true;
        }

    }

}
