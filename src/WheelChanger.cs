/*
 * A car customisation screen that cycles through wheel and paint options, shows whether each is
 * owned or what it costs, and buys or selects them with coins. Start loads owned flags from
 * PlayerPrefs keys "Owned"+i and "OwnedPaint"+i, and the saved wheel and paint choices. The arrow
 * buttons only preview an option. The confirm buttons spend the coin total held by SelectionMenu
 * and save ownership. ConfirmAllButton stores both choices and returns to the MainMenu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WheelChanger : MonoBehaviour
{
    public Text wheelButtonText,paintButtonText;
    /// <summary>
    /// Indexes of the wheel and paint currently shown. They only reach PlayerPrefs through a
    /// purchase or ConfirmAllButton.
    /// </summary>
    private int wheelIndex, carIndex;

    [Header("Wheels")]
    [Space(10)]
    public Sprite[] wheelSprites;
    [Space(10)]
    public SpriteRenderer frontWheel, backWheel;
    /// <summary>
    /// Found by the GameController tag. Its totalCoins is both checked and reduced by the purchase
    /// methods.
    /// </summary>
    SelectionMenu sm;
    /// <summary>
    /// Holds 1 for owned and 0 for not owned, one entry per wheelsPrice entry. wheelSprites must be
    /// at least as long, since the same index reads all three arrays.
    /// </summary>
    private int[] OwnedWheels;
    [Space(10)]
    public int[] wheelsPrice ={ 0, 20, 30, 50, 100 };
    [Header("Painting")]
    public Sprite[] colors;
    [Space(10)]
    public SpriteRenderer carBody;
    private int[] ownedPaint;
    [Space(10)]
    public int[] paintPrice;

    private void Start()
    {
        if (GameObject.FindGameObjectWithTag("GameController") != null)
        {
            sm = GameObject.FindGameObjectWithTag("GameController").GetComponent<SelectionMenu>();
        }
        OwnedWheels = new int[wheelsPrice.Length];
        // A missing "Owned0" key marks a first run. With five prices, keys Owned0 to Owned4 are
        // written as 0.
        if (PlayerPrefs.HasKey("Owned0"))
        {
            for (int i = 0; i < OwnedWheels.Length; i++)
            {
                OwnedWheels[i] = PlayerPrefs.GetInt("Owned" + i);
            }
        }
        else
        {
            for (int i = 0; i < OwnedWheels.Length; i++)
            {
                PlayerPrefs.SetInt("Owned" + i, 0);
                OwnedWheels[i] = PlayerPrefs.GetInt("Owned" + i);

            }
            // Wheel 0 starts owned, so the default selection is always usable.
            OwnedWheels[0] = 1;
            PlayerPrefs.SetInt("Owned0", 1);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows wheel 0.
        wheelIndex = PlayerPrefs.GetInt("SelectedIndex");
        frontWheel.sprite = wheelSprites[wheelIndex];
        backWheel.sprite = wheelSprites[wheelIndex];

        ownedPaint = new int[paintPrice.Length];
        if (PlayerPrefs.HasKey("OwnedPaint0"))
        {
            for (int i = 0; i < ownedPaint.Length; i++)
            {
                ownedPaint[i] = PlayerPrefs.GetInt("OwnedPaint" + i);
            }
        }
        else
        {
            for (int i = 0; i < ownedPaint.Length; i++)
            {
                PlayerPrefs.SetInt("OwnedPaint" + i, 0);
                ownedPaint[i] = PlayerPrefs.GetInt("OwnedPaint" + i);

            }
            ownedPaint[0] = 1;
            PlayerPrefs.SetInt("OwnedPaint0", 1);
        }

        // Paint follows the same first-run and default rules as wheels, keyed by paintPrice
        // length.
        carIndex = PlayerPrefs.GetInt("SelectedCarIndex");
        carBody.sprite = colors[carIndex];
    }

    public void LeftWheelButton()
    {
        AudioManager.instance.Play("Button");
        wheelIndex--;
        // Wraps backward. With five sprites, index 0 goes to -1 and becomes 4.
        if (wheelIndex < 0)
        {
            wheelIndex = wheelSprites.Length - 1;
        }
        frontWheel.sprite = wheelSprites[wheelIndex];
        backWheel.sprite = wheelSprites[wheelIndex];
        // The label shows "Bought" for owned items, otherwise the price, e.g. "Buy : 30$" for
        // index 2 with the default prices.
        if (OwnedWheels[wheelIndex] == 1)
        {
            wheelButtonText.text = "Bought";
        }
        else
        {
            wheelButtonText.text = "Buy : " + wheelsPrice[wheelIndex] + "$";
        }
       
    }

    public void RightWheelButton()
    {
        AudioManager.instance.Play("Button");
        wheelIndex++;
        // Wraps forward. With five sprites, index 4 goes to 5 and becomes 0.
        if (wheelIndex == wheelSprites.Length)
        {
            wheelIndex = 0;
        }
        frontWheel.sprite = wheelSprites[wheelIndex];
        backWheel.sprite = wheelSprites[wheelIndex];
        if (OwnedWheels[wheelIndex] == 1)
        {
            wheelButtonText.text = "Bought";
        }
        else
        {
            wheelButtonText.text = "Buy : " + wheelsPrice[wheelIndex] + "$";
        }
        Debug.Log(OwnedWheels[wheelIndex]);
    }

    public void ConfirmWheelButton()
    {
        AudioManager.instance.Play("Button");
        Debug.Log(wheelIndex);
        // Buying only works on an unowned wheel the player can afford. It also selects that wheel,
        // and the reduced coin total is saved.
        if (OwnedWheels[wheelIndex] == 0 && sm.totalCoins >= wheelsPrice[wheelIndex])
        {
            OwnedWheels[wheelIndex] = 1;       
            PlayerPrefs.SetInt("Owned" + wheelIndex, 1);
            PlayerPrefs.SetInt("SelectedIndex", wheelIndex);
            
            // Coins are deducted only after the ownership flag is saved. Confirming an owned wheel
            // does nothing, so selecting one is left to ConfirmAllButton.
            sm.totalCoins = sm.totalCoins - wheelsPrice[wheelIndex];

            wheelButtonText.text = "Bought";
            PlayerPrefs.SetInt("Coins", sm.totalCoins);

        }
    }


    public void LeftPaintButton()
    {
        AudioManager.instance.Play("Button");
        carIndex--;
        if (carIndex < 0)
        {
            carIndex = colors.Length - 1;
        }
        carBody.sprite = colors[carIndex];
        if (ownedPaint[carIndex] == 1)
        {
            paintButtonText.text = "Bought";
        }
        else
        {
            paintButtonText.text = "Buy : " + paintPrice[carIndex] + "$";
        }

    }

    public void RightPaintButton()
    {
        AudioManager.instance.Play("Button");
        carIndex++;
        if (carIndex >= colors.Length)
        {
            carIndex = 0;
        }
        carBody.sprite = colors[carIndex];
        if (ownedPaint[carIndex] == 1)
        {
            paintButtonText.text = "Bought";
        }
        else
        {
            paintButtonText.text = "Buy : " + paintPrice[carIndex] + "$";
        }
    }

    public void ConfirmPaintButton()
    {
        // The click sound plays only on a successful purchase, unlike the wheel confirm, which
        // plays it on every press.
        if (ownedPaint[carIndex] == 0 && sm.totalCoins >= paintPrice[carIndex])
        {
            AudioManager.instance.Play("Button");
            ownedPaint[carIndex] = 1;
            PlayerPrefs.SetInt("OwnedPaint" + carIndex, 1);
            PlayerPrefs.SetInt("SelectedCarIndex", carIndex);

            sm.totalCoins = sm.totalCoins - paintPrice[carIndex];

            paintButtonText.text = "Bought";
            PlayerPrefs.SetInt("Coins", sm.totalCoins);

        }
    }

    public void ConfirmAllButton()
    {
        // Leaving the screen needs both shown items to be owned, so an unpaid preview can never be
        // saved as the selection.
        if(ownedPaint[carIndex] == 1 && OwnedWheels[wheelIndex] == 1)
        {
            AudioManager.instance.Play("Button");
            PlayerPrefs.SetInt("SelectedCarIndex",carIndex);
            PlayerPrefs.SetInt("SelectedIndex", wheelIndex);
            SceneManager.LoadScene("MainMenu");


        }
    }
}
