/*
 * Receives animation events on a child object and forwards them: death and ripple events go to the
 * parent's Monster_Controller, reload and fire steps go to the player and weapon singletons, and
 * bubble coin events go to GiftsManager and BubbleCoin. Each reload handler acts only when the
 * matching weapon is selected, so a reload clip does nothing while another gun is equipped.
 */
using UnityEngine;

public class Monster_AnimEvents : MonoBehaviour
{

    public void DeathEvent()
    {
        // The parent must carry a Monster_Controller; the end of the death clip removes the
        // monster through it.
        transform.parent.GetComponent<Monster_Controller>().DestroyMonster();
    }

    public void DisableMovingRipple()
    {
        transform.parent.GetComponent<Monster_Controller>().movingRipples.SetActive(false);
    }

    public void DestroySpitSplash()
    {
        Destroy(gameObject);
    }

    #region Weapons

    public void ShotGunReload()
    {
        // Shotgun reload runs step by step: each event calls AddCliponReload and saves the clip
        // count, and the full-magazine trigger fires once currentClip reaches _magazineClip.
        if (Weapon_Selection.instance.selectedWeapon.selectedWeapon == Weapon_Manager.AllWeapons.ShotGun && ThePlayer_Controller.Instance.currentClip < ThePlayer_Controller.Instance._magazineClip)
        {
            ThePlayer_Controller.Instance.AddCliponReload();

            Weapon_Selection.instance.selectedWeapon.SaveCurrentClip(ThePlayer_Controller.Instance.currentClip);

            if (ThePlayer_Controller.Instance.currentClip == ThePlayer_Controller.Instance._magazineClip)
            {
                ThePlayer_Controller.Instance.MagazineisFull_Shotgun_Trigger();
            }
        }
        
    }

    public void UziGunReload()
    {
        if (Weapon_Selection.instance.selectedWeapon.selectedWeapon == Weapon_Manager.AllWeapons.Uzi)
        {
            // The Uzi refills its whole magazine in one event when either currentClip or the
            // stored uziClip is below _magazineClip.
            if (ThePlayer_Controller.Instance.currentClip < ThePlayer_Controller.Instance._magazineClip || ThePlayer_Controller.Instance.uziClip < ThePlayer_Controller.Instance._magazineClip)
            {
                ThePlayer_Controller.Instance.currentClip = ThePlayer_Controller.Instance._magazineClip;

                ThePlayer_Controller.Instance.ClipFullReload();

                Weapon_Selection.instance.selectedWeapon.SaveCurrentClip(ThePlayer_Controller.Instance.currentClip);

                if (ThePlayer_Controller.Instance.currentClip == ThePlayer_Controller.Instance._magazineClip)
                {
                    ThePlayer_Controller.Instance.MagazineisFull_Uzi_Trigger();
                }
            }
        }
        
    }

    public void M16GunReload()
    {
        if(Weapon_Selection.instance.selectedWeapon.selectedWeapon == Weapon_Manager.AllWeapons.M16)
        {
            // The M16 refills the same way as the Uzi, checking m16Clip.
            if (ThePlayer_Controller.Instance.currentClip < ThePlayer_Controller.Instance._magazineClip || ThePlayer_Controller.Instance.m16Clip < ThePlayer_Controller.Instance._magazineClip)
            {
                ThePlayer_Controller.Instance.currentClip = ThePlayer_Controller.Instance._magazineClip;

                ThePlayer_Controller.Instance.ClipFullReload();

                Weapon_Selection.instance.selectedWeapon.SaveCurrentClip(ThePlayer_Controller.Instance.currentClip);

                if (ThePlayer_Controller.Instance.currentClip == ThePlayer_Controller.Instance._magazineClip)
                {
                    ThePlayer_Controller.Instance.MagazineisFull_M16_Trigger();
                }
            }
        }
        
    }

    public void GunFireCompleted()
    {
        ThePlayer_Controller.Instance.GunFired_Trigger();

    }
    #endregion

    #region Gift

    public void DestroyBubbleCoin()
    {
        GiftsManager.Instance.DestroyBubbleCoin();
    }

    public void ReadyToFly()
    {
        // Child 0 must carry a BubbleCoin component.
        gameObject.transform.GetChild(0).GetComponent<BubbleCoin>().AnimateToFly();
    }

    #endregion
}
