/*
 * Keeps the player's booster, hammer, pin and coin counts, shows them in UI labels and saves each
 * change to PlayerPrefs, and runs an item shop and a random gift box on top of those counts. The
 * count properties are the one write path: their setters update the label and persist the value,
 * so the shop, the gift box and Start all change counts through them. BuyItemClick checks the
 * price, fills a confirm panel and stores the chosen id in iditemclick, and the "okconfirm" event
 * later passes that id to ConfirmBuy. The gift box writes the same iditemclick, which ClaimGiftBox
 * then reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class GameManager2 : MonoBehaviour
{

	/// <summary>
	/// Backing fields for the count properties below; assign through the properties so the label
	/// and the saved value stay in step.
	/// </summary>
	private int boost_horizontal;
	private int boost_vertical;
	private int boost_bom;
	private int boost_color;
	private int coin;
	private int pin;
	private int hammer;
	public Text boostH_text;
	public Text boostV_text;
	public Text boostB_text;
	public Text boostC_text;
	public Text pin_text;
	public Text hammer_text;
	public Text CoinText1;
	public Text CoinText2;
	public GameObject ShopCoin;
	public GameObject ShopItem;
	public GameObject ConfirmBuyItem;
	public GameObject NotEnounghCoins;
	public GameObject blackitem;
	public GameObject blackcoin;
	public Text requireCoin;
	public Text totalitem_text;
	public Image itemImage;
	/// <summary>
	/// Slots are 0 for V ids, 1 for H, 2 for B, 3 for C, 4 for hammer and 5 for pin, the order both
	/// BuyItemClick and OpenGiftBox rely on.
	/// </summary>
	public Sprite[] BoostSprite = new Sprite[6];
	/// <summary>
	/// When true, Start skips loading the booster, hammer and pin counts and loads only coins.
	/// </summary>
	public bool map;
	/// <summary>
	/// Id of the item last chosen in the shop or won from the gift box; both flows share it, and
	/// ConfirmBuy (through "okconfirm") and ClaimGiftBox read it.
	/// </summary>
	private string iditemclick;
	public Image rewardgifbox_image;
	public GameObject ItemGift;
	public GameObject blackgift;
	public GameObject giftboxanimation;
	public GameObject particlebox;
	public GameObject giftboxclick;

	public void ClickGiftBox ()
	{
		giftboxclick.SetActive (false);
		StartCoroutine (OpenGiftBox ());
	}

	IEnumerator OpenGiftBox() {

		// Plays the DragonBones "explore" animation once, then shows the particles and sounds
		// after 0.5 s and the reward panel 0.2 s after that.
		giftboxanimation.GetComponent<UnityArmatureComponent> ().animation.Play ("explore",1);
		blackgift.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		particlebox.SetActive (true);
		SoundManager.PlaySound ("firework");
		SoundManager.PlaySound ("openbox");
		yield return new WaitForSeconds (0.2f);
		ItemGift.SetActive (true);
		// The int overload of Random.Range excludes its upper bound, so r is 0 to 5, one per
		// BoostSprite slot; for example r = 4 shows the hammer sprite and stores hammer1.
		int r = Random.Range (0, 6);
		rewardgifbox_image.sprite = BoostSprite [r];
		if (r == 0) {
			iditemclick = "V1";
		} else if (r == 1) {
			iditemclick = "H1";
		} else if (r == 2) {
			iditemclick = "B1";
		} else if (r == 3) {
			iditemclick = "C1";
		} else if (r == 4) {
			iditemclick = "hammer1";
		} else if (r == 5) {
			iditemclick = "pin1";
		}
		yield return null;
	}

	/// <summary>
	/// Grants exactly one unit of the item whose id OpenGiftBox stored; if no id has been stored
	/// yet, no branch matches and nothing is granted.
	/// </summary>
	public void ClaimGiftBox ()
	{
		blackgift.SetActive (false);
		ItemGift.SetActive (false);
		giftboxanimation.SetActive (false);
		if (iditemclick == "H1") {
			BoostHorizontal++;
		} else if (iditemclick == "V1") {
			BoostVertical++;
		} else if (iditemclick == "B1") {
			BoostBom++;
		} else if (iditemclick == "C1") {
			BoostColor++;
		} else if (iditemclick == "hammer1") {
			Hammer++;
		} else if (iditemclick == "pin1") {
			Pin++;
		}
	}

	/// <summary>
	/// BoostVertical, BoostBom, BoostColor, Pin and Hammer use this same setter pattern, each with
	/// its own label and PlayerPrefs key.
	/// </summary>
	public int BoostHorizontal {
		get {
			return boost_horizontal;
		}
		set {

			boost_horizontal = value;

			// A negative value is kept in the field but neither shown nor saved; zero shows "+"
			// instead of a count, and a positive value shows the number.
			if (boost_horizontal >= 0) {
				if (boost_horizontal > 0) {
					boostH_text.text = boost_horizontal.ToString ();
				} else {
					boostH_text.text = "+";
				}				
				PlayerPrefs.SetInt ("boostH", boost_horizontal);
			}

		}
	}


	public int BoostVertical {
		get {
			return boost_vertical;
		}
		set {

			boost_vertical = value;

			if (boost_vertical >= 0) {
				if (boost_vertical > 0) {
					boostV_text.text = boost_vertical.ToString ();
				} else {
					boostV_text.text = "+";
				}
				PlayerPrefs.SetInt ("boostV", boost_vertical);
			}

		}
	}

	public int BoostBom {
		get {
			return boost_bom;
		}
		set {

			boost_bom = value;

			if (boost_bom >= 0) {
				if (boost_bom > 0) {
					boostB_text.text = boost_bom.ToString ();
				} else {
					boostB_text.text = "+";
				}
				PlayerPrefs.SetInt ("boostB", boost_bom);
			}

		}
	}

	public int BoostColor {
		get {
			return boost_color;
		}
		set {

			boost_color = value;

			if (boost_color >= 0) {
				if (boost_color > 0) {
					boostC_text.text = boost_color.ToString ();
				} else {
					boostC_text.text = "+";
				}
				PlayerPrefs.SetInt ("boostC", boost_color);
			}


		}
	}

	public int Pin {
		get {
			return pin;
		}
		set {

			pin = value;

			if (pin >= 0) {
				if (pin > 0) {
					pin_text.text = pin.ToString ();
				} else {
					pin_text.text = "+";
				}
				PlayerPrefs.SetInt ("boostPin", pin);
			}


		}
	}

	public int Hammer {
		get {
			return hammer;
		}
		set {

			hammer = value;

			if (hammer >= 0) {
				if (hammer > 0) {
					hammer_text.text = hammer.ToString ();
				} else {
					hammer_text.text = "+";
				}
				PlayerPrefs.SetInt ("boostHammer", hammer);
			}

		}
	}


	public int Coin {
		get {
			return coin;
		}
		set {
			coin = value;
			// Unlike the item counters, coins are saved whatever their sign, and each label is
			// null-checked, so a scene may leave either coin label unassigned.
			PlayerPrefs.SetInt ("totalcoin", coin);
			if (CoinText1 != null) {
				CoinText1.text = coin.ToString ();
			}
			if (CoinText2 != null) {
				CoinText2.text = coin.ToString ();
			}
		}
	}

	/// <summary>
	/// Used when the balance is below the price; it opens the coin shop panel and its backdrop
	/// rather than a confirm panel.
	/// </summary>
	void ShowMenuNotEnoughCoins ()
	{
		ShowMenu (ShopCoin);
		blackcoin.SetActive (true);
	}


	/// <summary>
	/// Only checks the price and prepares the confirm panel; no coins or items change until
	/// "okconfirm" calls ConfirmBuy with the stored id. The id is stored even when the balance is
	/// too low. The prices here must match those in ConfirmBuy.
	/// </summary>
	public void BuyItemClick (string itemid)
	{	
		
		iditemclick = itemid;

		if (itemid == "V1") {
			// The test is strictly less than, so a balance equal to the price is enough: with 70
			// coins, V1 opens the confirm panel, and confirming leaves 0.
			if (Coin < 70) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "70";
				itemImage.sprite = BoostSprite [0];
				totalitem_text.text = "x1";
			}
		} else if (itemid == "V3") {
			if (Coin < 200) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "200";
				itemImage.sprite = BoostSprite [0];
				totalitem_text.text = "x3";
			}
		} else if (itemid == "V9") {
			if (Coin < 600) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "600";
				itemImage.sprite = BoostSprite [0];
				totalitem_text.text = "x9";
			}
		} else if (itemid == "H1") {
			if (Coin < 70) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "70";
				itemImage.sprite = BoostSprite [1];
				totalitem_text.text = "x1";
			}
		} else if (itemid == "H3") {
			if (Coin < 200) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "200";
				itemImage.sprite = BoostSprite [1];
				totalitem_text.text = "x3";
			}
		} else if (itemid == "H9") {
			if (Coin < 600) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "600";
				itemImage.sprite = BoostSprite [1];
				totalitem_text.text = "x9";
			}
		} else if (itemid == "B1") {
			if (Coin < 70) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "70";
				itemImage.sprite = BoostSprite [2];
				totalitem_text.text = "x1";
			}
		} else if (itemid == "B3") {
			if (Coin < 200) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "200";
				itemImage.sprite = BoostSprite [2];
				totalitem_text.text = "x3";
			}
		} else if (itemid == "B9") {
			if (Coin < 600) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "600";
				itemImage.sprite = BoostSprite [2];
				totalitem_text.text = "x9";
			}
		} else if (itemid == "C1") {
			if (Coin < 150) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "150";
				itemImage.sprite = BoostSprite [3];
				totalitem_text.text = "x1";
			}
		} else if (itemid == "C3") {
			if (Coin < 430) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "430";
				itemImage.sprite = BoostSprite [3];
				totalitem_text.text = "x3";
			}
		} else if (itemid == "C9") {
			if (Coin < 1300) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "1300";
				itemImage.sprite = BoostSprite [3];
				totalitem_text.text = "x9";
			}
		} else if (itemid == "hammer1") {
			if (Coin < 250) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "250";
				itemImage.sprite = BoostSprite [4];
				totalitem_text.text = "x1";
			}
		} else if (itemid == "hammer3") {
			if (Coin < 700) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "700";
				itemImage.sprite = BoostSprite [4];
				totalitem_text.text = "x3";
			}
		} else if (itemid == "pin1") {
			if (Coin < 700) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "700";
				itemImage.sprite = BoostSprite [5];
				totalitem_text.text = "x1";
			}
		} else if (itemid == "pin3") {
			if (Coin < 2000) {
				ShowMenuNotEnoughCoins ();				
			} else {
				ShowMenu (ConfirmBuyItem);
				blackcoin.SetActive (true);
				requireCoin.text = "2000";
				itemImage.sprite = BoostSprite [5];
				totalitem_text.text = "x3";
			}
		}

	}

	/// <summary>
	/// Does not check the balance itself; that check happens in BuyItemClick before the confirm
	/// panel can appear. An id not listed here changes nothing.
	/// </summary>
	public void ConfirmBuy (string itemid)
	{
		if (itemid == "V1") {
			// Coin and the counter are each changed through their property, so both are saved
			// separately; for example V3 with 250 coins leaves 50 and raises BoostVertical by 3.
			Coin -= 70;
			BoostVertical += 1;
		} else if (itemid == "V3") {
			Coin -= 200;
			BoostVertical += 3;
		} else if (itemid == "V9") {
			Coin -= 600;
			BoostVertical += 9;
		} else if (itemid == "H1") {
			Coin -= 70;
			BoostHorizontal += 1;
		} else if (itemid == "H3") {
			Coin -= 200;
			BoostHorizontal += 3;
		} else if (itemid == "H9") {
			Coin -= 600;
			BoostHorizontal += 9;
		} else if (itemid == "B1") {
			Coin -= 70;
			BoostBom += 1;
		} else if (itemid == "B3") {
			Coin -= 200;
			BoostBom += 3;
		} else if (itemid == "B9") {
			Coin -= 600;
			BoostBom += 9;
		} else if (itemid == "C1") {
			Coin -= 150;
			BoostColor += 1;
		} else if (itemid == "C3") {
			Coin -= 430;
			BoostColor += 3;
		} else if (itemid == "C9") {
			Coin -= 1300;
			BoostColor += 9;
		} else if (itemid == "hammer1") {
			Coin -= 250;
			Hammer += 1;
		} else if (itemid == "hammer3") {
			Coin -= 700;
			Hammer += 3;
		} else if (itemid == "pin1") {
			Coin -= 700;
			Pin += 1;
		} else if (itemid == "pin3") {
			Coin -= 2000;
			Pin += 3;
		}

	}

	/// <summary>
	/// Routes UI button events by name; an unknown name does nothing.
	/// </summary>
	public void ButtonClickEvent (string eventname)
	{

		if (eventname == "shopitem") {
			// GameManager.isadding is set when the item shop opens and cleared when it closes.
			GameManager.isadding = true;
			ShowMenu (ShopItem);
			blackitem.SetActive (true);

		} else if (eventname == "shopcoin") {
			ShowMenu (ShopCoin);
			blackcoin.SetActive (true);
		} else if (eventname == "closeshopcoin") {
			HideMenu (ShopCoin);
			blackcoin.SetActive (false);
		} else if (eventname == "closeshopitem") {
			GameManager.isadding = false;
			HideMenu (ShopItem);
			blackitem.SetActive (false);
		} else if (eventname == "closeconfirm") {
			HideMenu (ConfirmBuyItem);
			blackcoin.SetActive (false);
		} else if (eventname == "okconfirm") {
			// Hides the panel, then buys whatever id was stored last, by BuyItemClick or by the
			// gift box if that ran afterwards.
			HideMenu (ConfirmBuyItem);
			blackcoin.SetActive (false);
			ConfirmBuy (iditemclick);

		} else if (eventname == "oknotenough") {
			HideMenu (NotEnounghCoins);
			blackcoin.SetActive (false);
		}



	}

	/// <summary>
	/// Hiding does not deactivate the object; it sets the Animator integer "state" to 1, and only
	/// when the object is active.
	/// </summary>
	void HideMenu (GameObject menugameobject)
	{
		if (menugameobject.activeSelf) {
			menugameobject.GetComponent<Animator> ().SetInteger ("state", 1);
		}
	}

	/// <summary>
	/// Only activates an inactive object; it does not reset the Animator "state" value that
	/// HideMenu set.
	/// </summary>
	void ShowMenu (GameObject menugameobject)
	{
		if (!menugameobject.activeSelf) {
			menugameobject.SetActive (true);
		}

	}

	// Use this for initialization
	void Start ()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so on first run bonusboost and bonuspin
		// read 0 and the starting grant applies once before each flag is set to 1.
		if (!map) {
			if (PlayerPrefs.GetInt ("bonusboost") == 0) {
				// The chained assignment runs each setter in turn, starting from BoostHorizontal
				// and moving left, so all four get 3 and each is saved under its own key.
				BoostColor = BoostBom = BoostVertical = BoostHorizontal = 3;
				PlayerPrefs.SetInt ("bonusboost", 1);

			} else {
				BoostHorizontal = PlayerPrefs.GetInt ("boostH");
				BoostVertical = PlayerPrefs.GetInt ("boostV");
				BoostBom = PlayerPrefs.GetInt ("boostB");
				BoostColor = PlayerPrefs.GetInt ("boostC");
			}
			if (PlayerPrefs.GetInt ("bonuspin") == 0) {
				Hammer = Pin = 1;
				PlayerPrefs.SetInt ("bonuspin", 1);
			} else {
				Pin = PlayerPrefs.GetInt ("boostPin");
				Hammer = PlayerPrefs.GetInt ("boostHammer");
			}

		}
		// Coins load whether or not map is set; a missing key gives 0.
		Coin = PlayerPrefs.GetInt ("totalcoin");

	}

	void Update ()
	{
	}

}
