using UnityEngine;

public class CollisionDetection2D : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "ShootingArea")
        {

            transform.parent.GetComponent<Dragging_Controller>().isLegalArea = true;
        }
            
        /* If you are not checking isrelease and gasoline can ther for some times the wave layer is null it may cause a code problem */
        if (transform.parent.GetComponent<Dragging_Controller>().isrelease == false &&
            transform.parent.GetComponent<PowerUp_Manager>().selectedPowerup == PowerUp_Manager.AllPowerups.Gasoline &&
            other.tag == "Wave")
        {
            transform.parent.GetComponent<Dragging_Controller>().destination_Wavelayer = other.GetComponent<SpriteRenderer>();
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "ShootingArea")
        {
            transform.parent.GetComponent<Dragging_Controller>().isLegalArea = false;
        }

        /* If you are not checking isrelease and gasoline can ther for some times the wave layer is null it may cause a code problem */
        if (transform.parent.GetComponent<Dragging_Controller>().isrelease == false &&
           transform.parent.GetComponent<PowerUp_Manager>().selectedPowerup == PowerUp_Manager.AllPowerups.Gasoline &&
           other.tag == "Wave")
        {
            transform.parent.GetComponent<Dragging_Controller>().destination_Wavelayer = other.GetComponent<SpriteRenderer>();
        }
    }
}
