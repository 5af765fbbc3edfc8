/*
 * Builds a message box from child objects. Awake finds the text anchor and two button pairs by
 * name, and SetText lays the message out as stacked TextMesh lines instantiated from the Text
 * resource. The ok and cancel events always hold DelDialog, so either button destroys the dialog;
 * SetMessage adds the callers' handlers after it. RunOK and RunCancel fire the events and are
 * called by the button scripts on child objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dialog : MonoBehaviour {

    public Font font;
    private TextMesh currentText = null ;
    private Transform btn1  ;
    private Transform btn1Back ;
    private Transform btn2 ;
    private Transform btn2Back ;

    private Vector3 textBasePosition = new Vector3();




    


    public delegate void ClickOk();
    public delegate void ClickCancel();
    public event ClickOk ok;
    public event ClickCancel cancel;
    private float xSize = 3.5f ;

    private List<GameObject> texts = new List<GameObject>();

    void Awake()
    {
      

        textBasePosition = gameObject.transform.Find("Text").position;

    





        btn1 = gameObject.transform.Find("6_an1_1");
        btn1Back = gameObject.transform.Find("6_an1_2");
        btn2 = gameObject.transform.Find("6_an2_1");
        btn2Back = gameObject.transform.Find("6_an2_2");

        // The two-button layout puts the first pair at this x; HideCancel moves it to -0.08 when
        // only that pair remains.
        btn1.gameObject.transform.position = new Vector3(1.11964f, btn1.gameObject.transform.position.y, btn1.gameObject.transform.position.z);
        btn1Back.gameObject.transform.position = new Vector3(1.11964f, btn1Back.gameObject.transform.position.y, btn1Back.gameObject.transform.position.z);
        btn1.gameObject.SetActive(true);
        btn2.gameObject.SetActive(true);
        btn1Back.gameObject.SetActive(true);
        btn2Back.gameObject.SetActive(true);
        // Subscribed before SetMessage adds other handlers, so it runs first. Destroy is deferred
        // until after the current update, so the later handlers still run.
        ok += DelDialog;
        cancel += DelDialog;


    }
    public void HideCancel()
    {
        btn2.gameObject.SetActive(false);
        btn2Back.gameObject.SetActive(false);
        btn1.gameObject.transform.position = new Vector3(-0.08f, btn1.gameObject.transform.position.y, btn1.gameObject.transform.position.z);
        btn1Back.gameObject.transform.position = new Vector3(-0.08f, btn1Back.gameObject.transform.position.y, btn1Back.gameObject.transform.position.z);
    }


    public void DelDialog()
    {
        Destroy(gameObject);
    }

    
    private void CreateTextMesh()
    {
        GameObject go = Instantiate(Resources.Load("Text")) as GameObject;
        currentText = go.GetComponent<TextMesh>();
        currentText.transform.parent = gameObject.transform;
        texts.Add(go);
    }
    private bool isNewline()
    {
        if (currentText == null)
        {
            return true;
        }
        // A new line starts once the current mesh is wider than xSize. The check runs before each
        // character is added, so a line can exceed 3.5 by one character.
        if (currentText.gameObject.GetComponent<MeshRenderer>().bounds.size.x > xSize)
        {
            return true;
        }

        return false;
    }

    private void ClearText()
    {
        for(int i = 0 ; i < texts.Count; i++)
        {
            Destroy(texts[i]);
        }
        texts.Clear();
        currentText = null ;
    }
    

    public void SetText(string text)
    {
        ClearText();
        for (int i = 0; i < text.Length; i++)
        {
            if (isNewline())
            {
                CreateTextMesh();
            }
            currentText.text += text[i];
            
        }
        SetTextsPosition();
    }
    private void SetTextsPosition()
    {
        
        // Integer division centres the block on the base y. For example, 3 lines give 3 / 2 = 1,
        // so the lines sit at base + 0.3, base and base - 0.3.
        float t = texts.Count / 2;
        t *= 0.3f;
        t = t + textBasePosition.y ;
        for (int i = 0; i < texts.Count; i++)
        {
            texts[i].transform.position = new Vector3(textBasePosition.x, t - i * 0.3f, -1f);
        }

    }


    public void SetMessage(ClickOk o, ClickCancel c)
    {
        ok += o;
        cancel += c;
    }
    public void RunOK()
    {
        ok();
    }
    public void RunCancel()
    {
        cancel();
    }

}
