/*
 * Holds the Inspector references for a locked-world panel's stars and cash texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldLockedInfoPanelUI : MonoBehaviour
{
    public WorldsData worldData;
    public Text starsAmountText;
    public Text cashAmountText;
}
