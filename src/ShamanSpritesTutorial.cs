/*
 * Shows the shaman's pose by toggling Images: for each of four limbs, exactly one of three Images
 * is enabled according to a pose value in the array passed to ChangeShamanPoses. DanceOff calls
 * that method from its Update with its ShamanPose, so the limbs follow button presses on the same
 * frame. Start and Update do nothing, and all the work happens in that call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShamanSpritesTutorial : MonoBehaviour {


    public Image[] BrazoIzquierdo;
    public Image[] BrazoDerecho;
    public Image[] PiernasIzquierdas;
    public Image[] PiernasDerechas;

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update () {
	
	}

    //Metodo que cambia las poses del chamán en base a la lista de poses que le mandamos
    public void ChangeShamanPoses(int[] posesActuales)
    {
        //Cambio de pose PI
        if (posesActuales[2] == 0)
        {
            // posesActuales needs four entries and each limb array needs three. Slot 2 maps to
            // PiernasIzquierdas, slot 3 to PiernasDerechas, slot 1 to BrazoDerecho and slot 0 to
            // BrazoIzquierdo.
            PiernasIzquierdas[0].enabled = true;
            PiernasIzquierdas[1].enabled = false;
            PiernasIzquierdas[2].enabled = false; 
        }
        else if (posesActuales[2] == 1)
        {
            PiernasIzquierdas[0].enabled = false;
            PiernasIzquierdas[1].enabled = true;
            PiernasIzquierdas[2].enabled = false;
        }
        else if (posesActuales[2] == 2)
        {
            PiernasIzquierdas[0].enabled = false;
            PiernasIzquierdas[1].enabled = false;
            PiernasIzquierdas[2].enabled = true;
        }
        //Cambio de pose PD
        if (posesActuales[3] == 0)
        {
            // A value outside 0..2 skips every branch for that limb, so a -1 here keeps whichever
            // PiernasDerechas Image was shown before.
            PiernasDerechas[0].enabled = true;
            PiernasDerechas[1].enabled = false;
            PiernasDerechas[2].enabled = false;
        }
        else if (posesActuales[3] == 1)
        {
            PiernasDerechas[0].enabled = false;
            PiernasDerechas[1].enabled = true;
            PiernasDerechas[2].enabled = false;
        }
        else if (posesActuales[3] == 2)
        {
            PiernasDerechas[0].enabled = false;
            PiernasDerechas[1].enabled = false;
            PiernasDerechas[2].enabled = true;
        }
   
        //Cambios de pose BD
        if (posesActuales[1] == 0)
        {
            BrazoDerecho[0].enabled = true;
            BrazoDerecho[1].enabled = false;
            BrazoDerecho[2].enabled = false;
        }
        else if (posesActuales[1] == 1)
        {
            BrazoDerecho[0].enabled = false;
            BrazoDerecho[1].enabled = true;
            BrazoDerecho[2].enabled = false;
        }
        else if (posesActuales[1] == 2)
        {
            BrazoDerecho[0].enabled = false;
            BrazoDerecho[1].enabled = false;
            BrazoDerecho[2].enabled = true;
        }

        //Cambio de pose BI
        if (posesActuales[0] == 0)
        {
            // DanceOff steps slot 0 with XButton, so after a reset to 0 the first press shows
            // BrazoIzquierdo[1].
            BrazoIzquierdo[0].enabled = true;
            BrazoIzquierdo[1].enabled = false;
            BrazoIzquierdo[2].enabled = false;
        }
        else if (posesActuales[0] == 1)
        {
            BrazoIzquierdo[0].enabled = false;
            BrazoIzquierdo[1].enabled = true;
            BrazoIzquierdo[2].enabled = false;
        }
        else if (posesActuales[0] == 2)
        {
            BrazoIzquierdo[0].enabled = false;
            BrazoIzquierdo[1].enabled = false;
            BrazoIzquierdo[2].enabled = true;
        }

    }

}
