using UnityEngine;

public class GasolineController : MonoBehaviour
{
    [SerializeField]
    private float gasolineDamageRadius = 5;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    //call by fire
    public void BlastGasoline()
    {
        BlastFire_RadiusCall();
        
    }

    //Calculate Radius: Blast Fire  
    void BlastFire_RadiusCall()
    {
        Collider2D[] monsterColliders = Physics2D.OverlapCircleAll(transform.position, gasolineDamageRadius);
        foreach (Collider2D monsterCollider in monsterColliders)
        {
            
            if (monsterCollider.tag == "Monster")
            {
                monsterCollider.transform.root.GetComponent<Monster_Controller>().MonsterOnFire();
            }
        }
        PlayerPowerup_Controller.instance.UnFreezeForFire();
    }
}
