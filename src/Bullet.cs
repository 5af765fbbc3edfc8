/*
 * Moves a projectile in a straight line every frame. It is destroyed when its target is gone or
 * when it has travelled past its controller's attack range. On a trigger hit with the target's
 * tag, it applies the controller's AttackEffect and optional splash damage, then destroys itself.
 * SetForward resets the position to the origin, so it has to be called before SetStartPosition,
 * which moves the bullet to its real start and turns on the range check.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bullet : MonoBehaviour{

    public GameObject target = null;
    public float bulletSpeed = 2 ;
    Vector2 forward = Vector2.zero;
    Vector3 startPosition = Vector3.zero;
    bool initFinish = false ;
    public GameObject controller = null ;
    private AttackDirection attackDirection = null ;
    private ParticleSystem particle;
    public float sputteringDistance = 1;
    public SputteringTypeEx sputteringType = SputteringTypeEx.None;
    void Start()
    {
    }



    public void SetForward(Vector3 f)
    {
        forward = f.normalized ;
        transform.position = new Vector3(0,0,0);

        float angle = angle180(new Vector3(-1,0,0),f);
        transform.Rotate(transform.forward, angle);
    }

    /// <summary>
    /// Returns the signed angle from one vector to the other in the xy plane, positive when the
    /// cross product's z is positive. For example, from (-1,0) to (0,-1) gives 90, to (0,1) gives
    /// -90, and opposite vectors give -180.
    /// </summary>
    public float angle180(Vector3 from,Vector3 to){
        Vector3 cross;
        Vector3 from1 = new Vector3(from.x,from.y,0) ;
        Vector3 to1 = new Vector3(to.x,to.y,0) ;

        cross = Vector3.Cross(from1,to1);
        if(cross.z > 0){
            return Vector3.Angle(from1,to1);
        }else{
            return -Vector3.Angle(from1,to1);
        }
    }

    void Update()
    {
        if(target == null){
 
            Destroy(gameObject);
        }



        // The step is speed times frame time along the unit direction, so the default speed covers
        // 2 units per second; z stays unchanged.
        Vector2 force = Time.deltaTime * (forward.normalized * bulletSpeed);
        Vector3 f = new Vector3(force.x,force.y,0);
        gameObject.transform.position += f;




        if (initFinish)
        {

            // Range is measured from the point given to SetStartPosition, so nothing is checked
            // before that call or when the controller has no AttackDirection.
            float distance = Vector2.Distance(startPosition, gameObject.transform.position);
            if (attackDirection != null && distance >= attackDirection.attackDistance)
            {
                Destroy(gameObject);
            }
        }

    }

    public void SetController(GameObject go)
    {
        controller = go;
        attackDirection = go.GetComponent<AttackDirection>();
    }

    public void SetStartPosition(Vector3 start)
    {
        startPosition = start;
        gameObject.transform.position = start;
        initFinish = true;
    }

    void OnTriggerEnter2D(Collider2D other){

        if(target != null && other != null && other.transform.tag.Equals(target.tag)){

            if (controller != null)
            {
                var effect = controller.GetComponent<AttackEffect>();
                if (effect != null)
                {
                    effect.StartDo(other.gameObject);
                }
            }

            if (sputteringType != SputteringTypeEx.None)
            {
                // Splash targets are all objects tagged monster within sputteringDistance of the
                // bullet, and this can include the object just hit.
                GameObject[] objs = GameObject.FindGameObjectsWithTag("monster");
                List<GameObject> list = new List<GameObject>();
                for (int i = 0; i < objs.Length; i++)
                {
                    float distance = Vector2.Distance(objs[i].transform.position, gameObject.transform.position);
                    if (distance <= sputteringDistance)
                    {
                        list.Add(objs[i]);
                    }
                }

                if (sputteringType == SputteringTypeEx.Average)
                {
                    // Damage is the attacker's attackPower minus the hit object's defense, split
                    // by integer division. For example, 30 - 10 = 20 over 3 targets gives 6 each
                    // and drops the remainder of 2.
                    int damage = controller.GetComponent<Node>().attackPower - other.GetComponent<Node>().defense;
                

                    if(list.Count > 0)   
                    {
                        int averDamage = damage/list.Count;

                        for (int i = 0; i < list.Count; i++)
                        {
                            list[i].GetComponent<Node>().UpdateHp(averDamage);
                        }
                    }

 


                }
                else if (sputteringType == SputteringTypeEx.sputtering)
                {
                    // The hit object takes full damage through its own UpdateHp, and the returned
                    // amount is shared among the other listed objects. For example, 12 with four
                    // listed objects, the hit one included, gives 4 to each of the other three.
                    int damage = other.GetComponent<Node>().UpdateHp(controller);
                    if (list.Count > 1)
                    {
                        int damageAnother = damage / (list.Count - 1);
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i] != other.gameObject)
                            {
                                list[i].GetComponent<Node>().UpdateHp(damageAnother);
                            }
                        }
                    }

                }
            }



            // Any hit on a matching tag consumes the bullet, with or without splash.
            Destroy(gameObject);
        }
    }
}
