using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen stick whose input falls back to the keyboard axes whenever it is centred.
/// </summary>
public class VirtualJoystick : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public Image backgroundImage;
    public Image joystickImage;
    public Vector3 inputVector;

    // Start is called before the first frame update
    void Start()
    {
        backgroundImage = GetComponent<Image>();
        joystickImage = transform.GetChild(0).GetComponent<Image>();
    }

    public virtual void OnDrag(PointerEventData ped)
    {
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(backgroundImage.rectTransform, ped.position, ped.pressEventCamera, out pos))
        {
            // Divides by the background size; with a pivot at the bottom-left this gives 0..1,
            // which the next step maps to -1..1.
            pos.x = pos.x / backgroundImage.rectTransform.sizeDelta.x;
            pos.y = pos.y / backgroundImage.rectTransform.sizeDelta.y;

            //this is for the joystick handle to stay within the Joystick Background, We use normalized to keep the length of our vector to 1. Reading StackOverFlow post, normalized is a must to keep the value inside this result
            inputVector = new Vector3(pos.x * 2 - 1, pos.y * 2 - 1);
            // Clamps to length 1, so a corner drag of (1,1) becomes about (0.707, 0.707).
            inputVector = (inputVector.magnitude > 1f) ? inputVector.normalized : inputVector;

            //Move Joystic Image
            joystickImage.rectTransform.anchoredPosition = new Vector3(inputVector.x * (backgroundImage.rectTransform.sizeDelta.x / 3), inputVector.y * (backgroundImage.rectTransform.sizeDelta.y / 3));
        }
    }

    public virtual void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }

    /// <summary>
    /// Releasing recentres the handle and zeroes input, which hands control back to the keyboard
    /// axes.
    /// </summary>
    public virtual void OnPointerUp(PointerEventData ped)
    {
        inputVector = Vector3.zero;
        joystickImage.rectTransform.anchoredPosition = Vector3.zero;
    }

    //will be used for any movement in the game, player, car etc
    public float Vertical()
    {
        // An exact zero on this axis reads the keyboard instead, even while the stick is being
        // held.
        if (inputVector.y != 0)
        {
            return inputVector.y;

        }
        else
        {
            return Input.GetAxis("Vertical");
        }
    }

    public float Horizontal()
    {
        if (inputVector.x != 0)
        {
            return inputVector.x;
        }
        else
        {
            return Input.GetAxis("Horizontal");
        }
    }
}
