/*
 * Once Do has started it, each Run call flips the renderer's alpha between 0 and 1 and adds the
 * inherited tempTime to haveTime. When haveTime reaches flashTime, full alpha is restored and the
 * inherited isShop flag is set; Do clears that flag.
 */
using UnityEngine;

public class FlashRed : TimerDo {

    bool isFlash = false;

    float haveTime = 0 ;
    public float flashTime = 0.5f;


    bool flashChange = true ;
	// Use this for initialization
	void Start () {

        color = gameObject.GetComponent<Renderer>().material.color;


    }


    public override void Run()
    {
        if(isFlash)
        {
            // isFlash stays true after the flash ends, so later Run calls keep landing here and
            // only reapply alpha 1 until Do resets haveTime.
            if(haveTime >= flashTime)
            {
                gameObject.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, 1);
                flashChange = true;
                isFlash = true;

                isShop = true ;
                return ; 
            }

            haveTime += tempTime;
            tempTime = 0;
            if (flashChange)
            {
                gameObject.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, 0);
                flashChange = false;
                
            }
            else
            {
                gameObject.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, 1);
                flashChange = true;
               
            }
        }


    }

    Color color;

    public void Do()
    {
        isShop = false;
        isFlash = true;
        haveTime = 0;
        tempTime = 0;
    }
}
