/*
 * Moves the locally owned avatar with the arrow keys. Moving spends stamina and standing still
 * refills it, and the stamina is shown on a UI bar. Only one direction applies per frame, checked
 * in the order down, up, left, right. Stamina is synced through Photon serialization: the owner
 * writes it and other clients overwrite their copy, so every client's bar follows the owner's
 * value.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class avatercontroller : MonoBehaviourPunCallbacks, IPunObservable
{

    private float stamina;
    /// <summary>
    /// Movement drains 1 per second, so a full bar allows 2 seconds of continuous movement.
    /// </summary>
    private float maxstamina = 2f;
    public Image staminabar;

    void Start()
    {
        this.stamina = this.maxstamina;
    }

    void Update()
    {
        if (base.photonView.IsMine)
        {
            if (Input.GetKey(KeyCode.DownArrow))
            {
                // The check happens before subtracting, so stamina can dip slightly below zero by
                // one frame's deltaTime, and then movement stops.
                if(stamina>0)
                {
                    this.stamina -= Time.deltaTime;
                    transform.Translate(new Vector3(0, 5f * Time.deltaTime * -1, 0));
                }
            }
            else if (Input.GetKey(KeyCode.UpArrow))
            {
                if(stamina>0)
                {
                    this.stamina -= Time.deltaTime;
                    transform.Translate(new Vector3(0, 5f * Time.deltaTime, 0));
                }

            }
            else if (Input.GetKey(KeyCode.LeftArrow))
            {
                if(stamina>0)
                {
                    this.stamina -= Time.deltaTime;
                    transform.Translate(new Vector3(5f * Time.deltaTime * -1, 0, 0));
                }

            }
            else if (Input.GetKey(KeyCode.RightArrow))
            {
                if(stamina>0)
                {
                    this.stamina -= Time.deltaTime;
                    transform.Translate(new Vector3(5f * Time.deltaTime, 0, 0));
                }
            }
            else
            {
                // Idle refills 2 per second, empty to full in 1 second, capped at maxstamina.
                this.stamina += 2f * Time.deltaTime;
                if (this.stamina > this.maxstamina)
                {
                    this.stamina = this.maxstamina;
                }
            }
        }
        // Runs on remote copies too, so their bar shows the synced value; for example, a stamina
        // of 1 gives a fill of 0.5.
        this.staminabar.fillAmount = this.stamina / this.maxstamina;
    }

    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if(stream.IsWriting)
        {
            stream.SendNext(this.stamina);
        }
        else
        {
            // The cast only works because the owner sends a float.
            this.stamina = (float)stream.ReceiveNext();
        }
    }
}
