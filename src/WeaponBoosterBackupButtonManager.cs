/*
 * Works as a tab switcher: each PanelItems pairs a panel with its highlighted-button object. Start
 * opens tab 0.
 */
using UnityEngine;

public class WeaponBoosterBackupButtonManager : MonoBehaviour
{
    [System.Serializable]
    public struct PanelItems
    {
        public GameObject panel;
        public GameObject activeStateButton;
    }

    public PanelItems[] panelItems;

    // Start is called before the first frame update
    void Start()
    {
        SelectPanel(0);
    }

    /// <summary>
    /// Shows only the entry at id and hides the rest. An id outside the array hides every panel.
    /// </summary>
    public void SelectPanel(int id)
    {
        for(int i=0; i<panelItems.Length; i++)
        {
            if (i == id)
            {
                panelItems[i].panel.SetActive(true);
                panelItems[i].activeStateButton.SetActive(true);
            }
            else
            {
                panelItems[i].panel.SetActive(false);
                panelItems[i].activeStateButton.SetActive(false);
            }
        }
    }
}
