using System.Collections.Generic;
using UnityEngine;

public class NumberTemp : MonoBehaviour
{
    float time = 0;
    string s = "987654321";

    // Use this for initialization
    void Start()
    {

        this.gameObject.GetComponent<Number>().Set("987654321");
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time >= 1)
        {
            time = 0;

            // Drops the last two digits each second, e.g. "987654321" becomes "9876543", until one
            // digit is left.
            if (s.Length > 2)
            {
                s = s.Remove(s.Length - 2);
            }

            this.gameObject.GetComponent<Number>().Set(s);
        }
    }
}
