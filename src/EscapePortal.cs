using UnityEngine;

/// <summary>
/// The opening that the car's Lift state or a landed chopper shows. When the player gets in, the
/// player is hidden, the car drives off (or the chopper it belongs to lifts off), and the level is
/// won.
/// </summary>
public class EscapePortal : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            foreach (GameObject part in GameManager._instance.playerParts)
            {
                part.SetActive(false);
            }

            ChopperUp chopperUp = GetComponentInParent<ChopperUp>();
            if (chopperUp != null)
            {
                chopperUp.enabled = true;
            }
            else
            {
                GameManager._instance.car.currentCarState = Car.CarState.Go;
            }

            // The portal closes behind the player, so the level is won once.
            gameObject.SetActive(false);
            GameManager._instance.CheckMissionStatus();
            GameManager._instance.MissionSuccess();
        }
    }
}
