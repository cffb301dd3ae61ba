/*
 * Represents one level button on the level map. It stores its world and level ids and three
 * mission flags, and shows or hides its lock overlay. It picks a filled or empty star for each
 * mission and passes clicks on to LevelManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour {


	public GameObject lockItem;
	public Image iconImg;
	public Image[] stars;
    public GameObject activeState;
    public GameObject lockActiveState;

    public int worldId;
	public int id;
	public bool _isUnlocked;
	internal bool mission1;
	internal bool mission2;
	internal bool mission3;
    /// <summary>
    /// The setter keeps the lock overlay in step: unlocking hides it and locking shows it.
    /// </summary>
    public bool isUnlocked{
		get{ return _isUnlocked; }
		set { 
			_isUnlocked = value;
			if (_isUnlocked) {
				lockItem.SetActive (false);
			} else {
				lockItem.SetActive (true);
			}
		}
	}
	public void OnClickLevel(){
		LevelManager.Instance.ShowLevelDetails (this);

	}
    public void SetLevelData(int id,bool m1,bool m2,bool m3,Sprite sp,int worldId,bool unlocked){
		this.id = id;
        this.worldId = worldId;
		iconImg.sprite = sp;
		isUnlocked = unlocked;
		mission1 = m1;
		mission2 = m2;
		mission3 = m3;
        // starSp index 1 is used for a completed mission and index 0 otherwise.
        stars[0].sprite = LevelManager.Instance.starSp[m1?1:0];
		stars[1].sprite = LevelManager.Instance.starSp[m2?1:0];
		stars[2].sprite = LevelManager.Instance.starSp[m3?1:0];
	}
}
