/*
 * Shows the suit's current health on a slider and a text label every frame. The slider's maximum
 * and the "/max" label come from whatever health the suit has at the moment this component is
 * enabled or started.
 */
using UnityEngine;
using UnityEngine.UI;

public class IronSuitSlider : MonoBehaviour {
    public Text maxHP;
    public Text hp;
    public Slider hpSlider;
    public IronSuit ironsuit;

    void OnEnable()
    {
        hpSlider.maxValue = ironsuit.health;
        hpSlider.minValue = 0f;
        hpSlider.value = ironsuit.health;
        maxHP.text = "/" + ironsuit.health.ToString();
    }
    void Start () {
        hpSlider.maxValue = ironsuit.health;
        hpSlider.minValue = 0f;
        hpSlider.value = ironsuit.health;
        maxHP.text = "/" + ironsuit.health.ToString();
    }
	
	// Update is called once per frame
	void Update () {
        hp.text = ironsuit.health.ToString();
        hpSlider.value = ironsuit.health;
    }
}
