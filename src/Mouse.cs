using UnityEngine;

public class Mouse : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
    
    /// <summary>
    /// Does nothing by default; subclasses override it.
    /// </summary>
    public virtual void Click () {
        
        
    }
}
