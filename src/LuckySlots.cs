/*
 * Runs a three-reel slot machine on UI reels. Spin pays for a play with a free-spin token or one
 * unit of cash, then starts the StartSpin coroutine, which animates the reels, snaps each one to a
 * randomly drawn vertical offset and compares the three offsets. Three equal offsets call one of
 * five prize methods. Each prize method rolls a tag, looks up the matching entry in a prize list,
 * saves the reward to PlayerPrefs and fills the shared win dialog. Any other result opens the
 * no-win dialog. The spinning flag lasts for the whole coroutine, makes Spin ignore presses and
 * makes Update lock the surrounding buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LuckySlots : MonoBehaviour
{

    /// <summary>
    /// Prize tables searched by tag; each prize method rolls a tag and keeps the last entry whose
    /// tag matches.
    /// </summary>
    public List<GoldPrizeData> goldPrizes;
    public List<CashPrizeData> cashPrizes;
    public List<BoosterPrizeData> boosterPrizes;

    public Animator reel1;
    public Animator reel2;
    public Animator reel3;

    public RectTransform reel1Transform;
    public RectTransform reel2Transform;
    public RectTransform reel3Transform;

    public int casinoCoins;
    public int playerCash;

    /// <summary>
    /// True from the start of StartSpin until its result is shown; Spin and Update both read it.
    /// </summary>
    public bool spinning = false;




    public GameObject quitButton;
    public GameObject prizelistButton;

    public GameObject topbar;
    public Image[] topbarImages;

    public GameObject winDialog;
    public GameObject noWinDialog;

    public Sprite goldCoinImage;
    public Sprite cashImage;
    public Sprite freeSpinImage;

    public Text amountText;
    public Text youwonText;

    public GameObject freeSpinWinText;
    public Image imageLogo;
    public Image imageDisplay;

    public GameObject freespinGameObject;
    public GameObject cashspinGameObject;

    public Animator cashCoinsUIAnimator;

    /// <summary>
    /// Candidate anchored y offsets. Reel 1 draws from nine entries in which 48 and -133 each
    /// appear three times, so a first reel showing one of those two is likelier; reels 2 and 3 draw
    /// evenly from five. For example, three 48s come up with chance 3/9 × 1/5 × 1/5 = 1/75, while
    /// three -220s come up with 1/9 × 1/5 × 1/5 = 1/225.
    /// </summary>
    public int[] randomPosition = {48, -48, -133, 48, -133, -220, -310, 48, -133};
    public int[] randomPosition2 = { 48, -48, -133, -220, -310 };

    // Start is called before the first frame update
    void Start()
    {
        spinning = false;



        // Cached once, so top bar images added after Start are not locked during a spin.
        topbarImages = topbar.GetComponentsInChildren<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-applied every frame: while a spin runs, the quit, prize-list and top bar images stop
        // receiving raycasts, so those controls cannot be pressed.
        if (spinning)
        {
            quitButton.GetComponent<Image>().raycastTarget = false;
            prizelistButton.GetComponent<Image>().raycastTarget = false;
            foreach(Image image in topbarImages)
            {
                    image.raycastTarget = false;
            }
        }
        else
        {
            quitButton.GetComponent<Image>().raycastTarget = true;
            prizelistButton.GetComponent<Image>().raycastTarget = true;
            foreach (Image image in topbarImages)
            {
                image.raycastTarget = true;
            }
        }

        // Shows the free-spin button whenever a token is available, otherwise the cash button, in
        // the same payment order Spin uses.
        if(PlayerData.Instance.freeSpinsTokens > 0)
        {
            freespinGameObject.SetActive(true);
            cashspinGameObject.SetActive(false);
        }
        else
        {
            freespinGameObject.SetActive(false);
            cashspinGameObject.SetActive(true);
        }

    }

    public void Spin()
    {
        // Presses during a running spin are ignored. Free-spin tokens are spent before cash; with
        // neither, nothing starts.
        if (spinning == false)
        {
            // PlayerData reads the token count from the FreeSpins pref that the spin decrements.
            if (PlayerData.Instance.freeSpinsTokens > 0)
            {
                // StartCoroutine runs StartSpin up to its first yield before returning, so
                // spinning is already true when the token is taken.
                StartCoroutine("StartSpin");

                int freespins = PlayerPrefs.GetInt("FreeSpins");
                freespins--;
                PlayerPrefs.SetInt("FreeSpins", freespins);

            }
            else if (PlayerData.Instance.playerCash > 0)
            {
                StartCoroutine("StartSpin");
                // Costs one unit of cash per spin, saved at once to the PlayerCash pref.
                PlayerData.Instance.playerCash -= 1;
                PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
            }
            else
            {
                Debug.Log("You do not have any free spins, casino chips or cash left");
            }
        }
    }


    IEnumerator StartSpin()
    {
        spinning = true;
        // Results are fixed before any animation; the reels only show them at the end.
        int reel_1 = randomPosition[Random.Range(0, randomPosition.Length)];
        int reel_2 = randomPosition2[Random.Range(0, randomPosition2.Length)];
        int reel_3 = randomPosition2[Random.Range(0, randomPosition2.Length)];


            // Staggered timing: reel 1 starts at 0.1 s, reel 2 at 0.3 s and reel 3 at 0.5 s. Reel
            // 1 stops at 5.0 s, reel 2 at 5.5 s and reel 3 at 6.0 s.
            yield return new WaitForSeconds(0.1f);
            reel1.enabled = true;
            yield return new WaitForSeconds(0.2f);
            reel2.enabled = true;
            yield return new WaitForSeconds(0.2f);
            reel3.enabled = true;

            yield return new WaitForSeconds(4.5f);
            reel1.enabled = false;
            // The animator is disabled before the y offset is written, so the reel rests at its
            // drawn offset; x is kept.
            reel1Transform.anchoredPosition = new Vector2(reel1Transform.anchoredPosition.x, reel_1);
            AudioManager._instance.PlaySound("SlotsStop");



            yield return new WaitForSeconds(0.5f);
            reel2.enabled = false;
            reel2Transform.anchoredPosition = new Vector2(reel2Transform.anchoredPosition.x, reel_2);
            AudioManager._instance.PlaySound("SlotsStop");


            yield return new WaitForSeconds(0.5f);
            reel3.enabled = false;
            reel3Transform.anchoredPosition = new Vector2(reel3Transform.anchoredPosition.x, reel_3);
            AudioManager._instance.PlaySound("SlotsStop");


            // Only three equal offsets win, and each of the five offset values maps to one prize
            // type.
            if (reel_1 == 48 && reel_2 == 48 && reel_3 == 48)
            {
                BoosterPrize();
                Debug.Log("U won a booster");
            }
            else if (reel_1 == -48 && reel_2 == -48 && reel_3 == -48)
            {
                CashPrize();
                Debug.Log("You won cash");
            }
            else if (reel_1 == -133 && reel_2 == -133 && reel_3 == -133)
            {
                GoldCoinPrize();
                Debug.Log("You won gold coins");
            }
            else if (reel_1 == -220 && reel_2 == -220 && reel_3 == -220)
            {
                WeaponPrize();
                Debug.Log("You won a weapon");
            }
            else if (reel_1 == -310 && reel_2 == -310 && reel_3 == -310)
            {
                FreeSpinPrize();
                Debug.Log("You won a free spin");
            }
            else if (reel_1 != reel_2 || reel_1 != reel_3 || reel_2 != reel_3)
            {
                noWinDialog.SetActive(true);
                AudioManager._instance.PlaySound("SlotLose");
            }
        
            
        // Cleared right after a dialog opens, so Spin accepts a new press from here on.
        spinning = false;
            
       

    }

    void BoosterPrize()
    {
        // Tags 0 to 9 can be rolled, since the int overload of Random.Range excludes the upper
        // bound.
        int boosterTag = Random.Range(0, 10);
        string boosterName = null;
        string boosterKey = null;
        Sprite boosterImage = null;

        foreach (BoosterPrizeData data in boosterPrizes)
        {
            if (data.tag == boosterTag)
            {
                boosterName = data.name;
                boosterKey = data.key;
                boosterImage = data.image;

            }
        }

        // Adds one to the count stored under the matched entry's key.
        int boosterAmount = PlayerPrefs.GetInt(boosterKey);
        boosterAmount++;
        PlayerPrefs.SetInt(boosterKey, boosterAmount);

        youwonText.text = "You won a/an";                          //Display Which Booster they won
        amountText.text = boosterName;
        amountText.gameObject.SetActive(true);
        imageDisplay.sprite = boosterImage;


        // Booster and weapon wins hide the currency logo and the free-spin text, which an earlier
        // prize may have left on.
        freeSpinWinText.SetActive(false);
        imageLogo.gameObject.SetActive(false);
        winDialog.SetActive(true);


        AudioManager._instance.PlaySound("SlotWin");
    }

    void CashPrize()
    {
        // Tags 0 to 3 are rolled.
        int cashTag = Random.Range(0, 4);
        int cashAmount = 0;
        Sprite prizeImage = null;

        foreach (CashPrizeData data in cashPrizes)
        {
            if (data.tag == cashTag)
            {
                cashAmount = data.amount;
                prizeImage = data.image;
            }
        }

        // Saved to the pref, which PlayerData.playerCash reads on every call.
        int currentCash = PlayerData.Instance.playerCash + cashAmount;
        PlayerPrefs.SetInt("PlayerCash", currentCash);

        youwonText.text = "You won ";
        amountText.text = cashAmount.ToString();
        amountText.gameObject.SetActive(true);
        imageDisplay.sprite = prizeImage;
        imageLogo.sprite = cashImage;
        imageLogo.gameObject.SetActive(true);
        freeSpinWinText.SetActive(false);
        winDialog.SetActive(true);

        // Fires the Cash trigger on the shared coins and cash counter animator.
        cashCoinsUIAnimator.SetTrigger("Cash");


        AudioManager._instance.PlaySound("SlotWin");
    }

    void GoldCoinPrize()
    {

        // Tags 0 to 2 are rolled; the lookup and save follow CashPrize but go into the PlayerCoins
        // pref.
        int goldTag = Random.Range(0, 3);
        int goldAmount = 0;
        Sprite coinImage = null;

        foreach (GoldPrizeData data in goldPrizes)
        {
            if (data.tag == goldTag)
            {
                goldAmount = data.amount;
                coinImage = data.image;
            }

        }
        int currentGold = PlayerData.Instance.playerCoins + goldAmount;
        // Like cash, saved to the pref that PlayerData.playerCoins reads.
        PlayerPrefs.SetInt("PlayerCoins", currentGold);

        youwonText.text = "You won ";
        amountText.text = goldAmount.ToString();
        amountText.gameObject.SetActive(true);
        imageDisplay.sprite = coinImage;
        imageLogo.sprite = goldCoinImage;
        imageLogo.gameObject.SetActive(true);
        freeSpinWinText.SetActive(false);
        winDialog.SetActive(true);
        cashCoinsUIAnimator.SetTrigger("Coins");

        AudioManager._instance.PlaySound("SlotWin");
    }

    void WeaponPrize()
    {
        // Unlocks a random gun under the same key the gun shop saves.
        int gunId = Random.Range(0, Configurations.Instance.gunData.Length);
        PlayerPrefz.SetBool(string.Format("GUN_{0}_UNLOCKED", Configurations.Instance.gunData[gunId].name), true);

        youwonText.text = "You won a/an";
        amountText.text = Configurations.Instance.gunData[gunId].name;
        amountText.gameObject.SetActive(true);
        imageDisplay.sprite = Configurations.Instance.gunData[gunId].gunImage;

        freeSpinWinText.SetActive(false);
        imageLogo.gameObject.SetActive(false);
        winDialog.SetActive(true);

        AudioManager._instance.PlaySound("SlotWin");
    }

    void FreeSpinPrize()
    {
        int freeSpins = 0;

      

        // Adds one token to the same FreeSpins pref that Spin decrements.
        freeSpins = PlayerPrefs.GetInt("FreeSpins");
        freeSpins++;
       

        PlayerPrefs.SetInt("FreeSpins", freeSpins);



        youwonText.text = "You won ";
        // The free-spin message is its own object, so the amount text and logo are hidden.
        amountText.gameObject.SetActive(false);
        imageLogo.gameObject.SetActive(false);
        freeSpinWinText.SetActive(true);

        imageDisplay.sprite = freeSpinImage;
        winDialog.SetActive(true);

        AudioManager._instance.PlaySound("SlotWin");


    }



}
