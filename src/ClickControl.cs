using UnityEngine;
using System.Collections;
using LormeTix.Bridge;
using UnityEngine.UI;

/// <summary>
/// Button handlers for the home, pause, shop, daily reward and end-of-round screens. Each int
/// parameter selects which branch runs.
/// </summary>
public class ClickControl : MonoBehaviour {
	private Scrpit_Coin ContrCoin;

	void Start(){
		// Cached once here. Updatechar and Updatevk read ContrCoin, so Scrpit_Coin.instance must
		// already be assigned when this Start runs.
		ContrCoin = Scrpit_Coin.instance;
	}

	void Update(){
	}

    public void Tapplay(){
		
	}

	/// <summary>
	/// Dispatches on the button index; values not listed only play the click sound. Indexes 4 and 6
	/// pause with Time.timeScale 0, and 3, 5 and 10 resume, so every pause path needs a matching
	/// resume button.
	/// </summary>
	public void ClickHome(int a){
		controll_sound.Play2D (EffectName.button_click, 0); //am thanh click
		if (a == 0) { //ham goi lai ui home
			// The time scale is reset before each scene load, because Time.timeScale is global and
			// a paused 0 would carry into the next scene.
			Time.timeScale = 1f;
			controll_sound.Play2DLoopItem (2,false); 
			controll_sound.Pause2D(EffectName.canhbao,0);
			LoadingScene.LoadScene (SceneName.main_Home, 1.2f, Color.black);
		} else if (a == 1) { //home den scene update
			Time.timeScale = 1f;
			LoadingScene.LoadScene (SceneName.main_Update, 1.2f, Color.black);
		} else if(a == 2){ // mo lai scene update
			Time.timeScale = 1f;
			LoadingScene.LoadScene (SceneName.main, 1.2f, Color.black);
		}else if(a == 3){ //tat ui settingk
			Time.timeScale = 1f;
			this.enabled = false;
		}else if(a == 4){ //tat ingame de ve gao
			controll_sound.Play2DLoopItem (2,false); 
			controll_sound.Pause2D(EffectName.canhbao,0);
			Time.timeScale = 0f; 
		}else if(a == 5){ //tiep tuc sau khi tat ingame
			Time.timeScale = 1f;
		}else if(a == 6){ //mo ui tap truoc game
			controll_sound.Play2DLoopItem (2,false); 
			controll_sound.Pause2D(EffectName.canhbao,0);
			// Reads the weapon index saved under "trueVK". PlayerPrefs.GetInt returns 0 when the
			// key was never set, so weapon 0 is shown by default.
			Controll_game.instance.SkeleGun.showVK(PlayerPrefs.GetInt("trueVK"));
			Controll_game.instance.showHPMPSett ();
			Time.timeScale = 0f; 
		}else if(a == 10){ //tat tap truoc game
			// spawnPointsLZ can be null, and checkRunLZ is called only when it is set.
			if(StickmanControl.instance.spawnPointsLZ != null){
				StickmanControl.instance.spawnPointsLZ.GetComponent<Script_gunlaze> ().checkRunLZ ();
			}
			scrpit_setting.instance.resetJoy	();
			Time.timeScale = 1f; 
		}
    }

    public void Updatechar(){ 
	controll_sound.Play2D (EffectName.update, 0); //tao am thanh update
	int charss = controllUpdate.instance.intchar; //bien tran dau
	// GameObject.Find returns null when no active object named "infor" exists, and the .gameObject
	// access then throws. That object must be active in the scene for every shop handler.
	GameObject info_char = GameObject.Find("infor").gameObject; // lay script con quan tri
	save_inforChar skin_buyone = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (charss); //bien char
	if (skin_buyone.BuyChar == false) { //neu man char chua mua
		// Character 5 is never bought with coins here; for it this method only logs.
		if (charss != 5){ //loai bo nguoi mien phi day la goi nhap
			if (ContrCoin.coin >= skin_buyone.coinCharBuy) { //neu du tien
				controllUpdate.instance.ButtUpchar.GetComponent<Image> ().sprite = controllUpdate.instance.imgUpdateColor [4]; //mua ok doi mau button
				controllUpdate.instance.txt_HP.text = skin_buyone.Hp.ToString(); //hien thi thong so bui dung mp hp
				controllUpdate.instance.txt_MP.text = skin_buyone.Mp.ToString(); // ^^ day la mp
				controllUpdate.instance.txt_nameone.text = controllUpdate.instance.txt_name[charss].text; //doan nay ten
				controllUpdate.instance.txtUpdate.text = "UPDATE";
				ContrCoin.coin -= skin_buyone.coinCharBuy; //tru tien
				skin_buyone.BuyChar = true; //mua roi thi gan cai buyvk = true
				for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count; i++) {
					save_inforChar infochar = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (i);
					if (i != charss) {
						infochar.SelectChar = false;
					} else {
						infochar.SelectChar = true;
					}
					controllUpdate.instance.editColorChar (charss, 1); //showskin
				}
				// The chosen character index is persisted under "trueChar".
				PlayerPrefs.SetInt ("trueChar", charss); //luu vu khi da chon vao saveing
				PlayerPrefs.Save();
				loading_shop.instance.updateShopChar1 ();
			} else { //khong du tien thi
				controllUpdate.instance.ButtUpchar.GetComponent<Image> ().sprite = controllUpdate.instance.imgUpdateColor [3]; //button mau do
				controllUpdate.instance.txt_HP.text = skin_buyone.Hp.ToString(); //hien thi thong so bui dung mp hp
				controllUpdate.instance.txt_MP.text = skin_buyone.Mp.ToString(); // ^^ day la mp
				controllUpdate.instance.txt_nameone.text = controllUpdate.instance.txt_name[charss].text; //doan nay ten
					if (LoadingScene.buy_VIP == false) {
						controllUpdate.instance.CoinHPUpChar.text = skin_buyone.coinCharBuy.ToString(); //show coin update
						if(charss == 5){
							controllUpdate.instance.txtUpdate.text = "BUY VIP";
						}else{
							controllUpdate.instance.txtUpdate.text = "BUY";
						}
					} else {
						Debug.Log("mua vip de");
						controllUpdate.instance.CoinHPUpChar.text = skin_buyone.coinCharBuy.ToString(); //show coin update
						controllUpdate.instance.txtUpdate.text = "BUY";
					}
					Debug.Log("het me tien roi, nap tien de" + charss);
				Controll_Home.instance.dailockOBJ.SetActive (true);
			}
		}else{ //neu la nguoi chua thi la mua vip
			Debug.Log("mua vip de");
		}
	} else { //da mua roi thi upgrade
		if (LoadingScene.buy_VIP == false) {
			if (charss == 5) {
				Debug.Log ("mua vip de");
			} else {
				controllUpdate.instance.txtUpdate.text = "UPDATE";
			}
			// Upgrade price is coinUpdateChar plus half of coinUpdateChar for every level already
			// owned. For example, 200 at lv_Char 3 costs 200 + 200*3*50/100 = 500. The check here
			// and the deduction on the next line must stay the same expression, or a passing check
			// could subtract a different amount.
			if (ContrCoin.coin >= skin_buyone.coinUpdateChar+(skin_buyone.coinUpdateChar* skin_buyone.lv_Char * 50/100)) {
				ContrCoin.coin -= skin_buyone.coinUpdateChar+(skin_buyone.coinUpdateChar* skin_buyone.lv_Char * 50/100); //tru tien
				skin_buyone.BuyChar = true; //mua roi thi gan cai buyvk = true
	        	for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count-1; i++) {
					save_inforChar infochar = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (i);
					if (i != charss) {
						infochar.SelectChar = false;
					} else {
						infochar.lv_Char++;
						infochar.SelectChar = true;
					}
					controllUpdate.instance.editColorChar (charss, 1); //showskin
				}
	            PlayerPrefs.SetInt("trueChar", charss); //luu vu khi da chon vao saveing
			    PlayerPrefs.Save();
			} else {
				Debug.Log("het me tien roi, nap tien de3");
				Controll_Home.instance.dailockOBJ.SetActive (true);
			}
		} else {
			// Same price formula as the non-VIP branch; for example, 200 at lv_Char 1 costs 300.
			// Keep both copies of the check and the deduction in step.
			if (ContrCoin.coin >= skin_buyone.coinUpdateChar+(skin_buyone.coinUpdateChar* skin_buyone.lv_Char * 50/100)) {
				ContrCoin.coin -= skin_buyone.coinUpdateChar+(skin_buyone.coinUpdateChar* skin_buyone.lv_Char * 50/100); //tru tien
				skin_buyone.BuyChar = true; //mua roi thi gan cai buyvk = true
	        	for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count; i++) {
					save_inforChar infochar = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (i);
					if (i != charss) {
						infochar.SelectChar = false;
					} else {
						infochar.lv_Char++;
						infochar.SelectChar = true;
					}
					controllUpdate.instance.editColorChar (charss, 1); //showskin
				}
	            PlayerPrefs.SetInt("trueChar", charss); //luu vu khi da chon vao saveing
			    PlayerPrefs.Save();
			} else {
				Debug.Log("het me tien roi, nap tien de4");
				Controll_Home.instance.dailockOBJ.SetActive (true);
			}
		}
		loading_shop.instance.updateShopChar1 ();
	}
	// Coins and character data are saved on every path, including a failed purchase where nothing
	// changed.
	ContrCoin.saveCoin ();
	loading_shop.instance.saveUpdateChar ();
    }

	public void clickChar(int chars){ //clicl hien thi char
		controll_sound.Play2D (EffectName.update, 0); //tao am thanh update
		GameObject info_char = GameObject.Find("infor").gameObject; // lay script con quan tri
		controllUpdate.instance.intchar = chars; //bien char
		save_inforChar skin_buyone = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (chars); //bien char
		if (skin_buyone.BuyChar == false) { //neu chua mua thi hien thi thong so can mua
				if (LoadingScene.buy_VIP == false) {
					if (chars == 5) {
							controllUpdate.instance.txtUpdate.text = "BUY VIP";
						}else{
							controllUpdate.instance.CoinHPUpChar.text = skin_buyone.coinCharBuy.ToString (); //show coin update
							controllUpdate.instance.txtUpdate.text = "BUY";
						}
				}
			// Updatechar reads controllUpdate.instance.intchar, set above. Clicking a character
			// that is not yet owned therefore goes straight into the purchase attempt for that
			// index.
			Updatechar ();
		}else{ //da mua roi thi hien thuoc tinh cua char
		if (LoadingScene.buy_VIP == false) {
			skin_buyone.BuyChar = true;
				for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count-1; i++) {
					save_inforChar infochar = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (i);
					if (i != chars) {
						infochar.SelectChar = false;
					} else {
						infochar.SelectChar = true;
					}
				}
				PlayerPrefs.SetInt ("trueChar", chars); //luu vu khi da chon vao saveing
				PlayerPrefs.Save ();
			}else{
				skin_buyone.BuyChar = true;
					for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count; i++) {
					save_inforChar infochar = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (i);
					if (i != chars) {
						infochar.SelectChar = false;
					} else {
						infochar.SelectChar = true;
					}
				}
					PlayerPrefs.SetInt ("trueChar", chars); //luu vu khi da chon vao saveing
				PlayerPrefs.Save ();
			}
			loading_shop.instance.saveUpdateChar ();
			loading_shop.instance.updateShopChar1 (); //show skin
		}
		// blackClick is indexed for every entry of list_info, so it must hold at least
		// list_info.Count elements.
		for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count; i++) { //tao viec highlines
			if (i == chars) {
				controllUpdate.instance.blackClick [i].SetActive (true); //active huynh quang kinh do vu khii se mua
			} else {
				controllUpdate.instance.blackClick [i].SetActive (false);
			}
		}
	}

	public void showChar(int chars){ //hien thi char
		controll_sound.Play2D (EffectName.update, 0); //tao am thanh update
		controllUpdate.instance.intchar = chars; //bien char
		GameObject info_char = GameObject.Find("infor"); // lay script con quan tri
		save_inforChar skin_buyone = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (chars); //bien char
		if (skin_buyone.BuyChar == false) { //neu char chua mua thi hien thi thong so can mua
				controllUpdate.instance.ButtUpchar.GetComponent<Image> ().sprite = controllUpdate.instance.imgUpdateColor [3]; //button mau do
				controllUpdate.instance.txt_HP.text = skin_buyone.Hp.ToString(); //hien thi thong so bui dung mp hp
				controllUpdate.instance.txt_MP.text = skin_buyone.Mp.ToString(); // ^^ day la mp
				controllUpdate.instance.txt_nameone.text = controllUpdate.instance.txt_name[chars].text; //doan nay ten
					if (LoadingScene.buy_VIP == false) {
					controllUpdate.instance.CoinHPUpChar.text = skin_buyone.coinCharBuy.ToString (); //show coin update
						if (chars == 5) {
						controllUpdate.instance.txtUpdate.text = "BUY VIP";
						} else {
						controllUpdate.instance.txtUpdate.text = "BUY";
						}
					} else {
					controllUpdate.instance.CoinHPUpChar.text = skin_buyone.coinCharBuy.ToString (); //show coin update
						controllUpdate.instance.txtUpdate.text = "BUY";
					}
		} else { //da mua roi thi hien thi thuoc tinh,up update
			controllUpdate.instance.ButtUpchar.GetComponent<Image>().sprite = controllUpdate.instance.imgUpdateColor[4]; //mua ok doi mau button
			// Shown HP adds the per-level bonus, and the sum is truncated. For example, Hp 100,
			// lv_Char 3, HPup 2.5 gives 107.
			controllUpdate.instance.txt_HP.text = ((int)(skin_buyone.Hp + skin_buyone.lv_Char*skin_buyone.HPup)).ToString(); //hien thi thong so bui dung mp hp
			controllUpdate.instance.txt_MP.text = ((int)(skin_buyone.Mp + skin_buyone.lv_Char*skin_buyone.MPup)).ToString(); // ^^ day la mp
			controllUpdate.instance.txt_nameone.text = controllUpdate.instance.txt_name [chars].text;//doan nay ten
			controllUpdate.instance.txtUpdate.text = "UPGRADE"; //hien thi chu tren button
			if (LoadingScene.buy_VIP == false) {
				skin_buyone.BuyChar = true; //mua roi thi gan cai buyvk = true
				for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count-1; i++) {
					save_inforChar infochar = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (i);
					if (i != chars) {
						infochar.SelectChar = false;
					} else {
						infochar.SelectChar = true;
					}
				}
				PlayerPrefs.SetInt ("trueChar", chars); //luu vu khi da chon vao saveing
				PlayerPrefs.Save ();
			} else {
				skin_buyone.BuyChar = true; //mua roi thi gan cai buyvk = true
				for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count; i++) {
					save_inforChar infochar = info_char.GetComponent<saveBuyChar> ().getInforBuyShop (i);
					if (i != chars) {
						infochar.SelectChar = false;
					} else {
						infochar.SelectChar = true;
					}
				}
				PlayerPrefs.SetInt ("trueChar", chars); //luu vu khi da chon vao saveing
				PlayerPrefs.Save ();
			}
			loading_shop.instance.saveUpdateChar ();
		loading_shop.instance.updateShopChar1 (); //show skin
		}
		for (int i = 0; i < info_char.GetComponent<saveBuyChar> ().list_info.Count; i++) { //tao viec highlines
			if (i == chars) {
				controllUpdate.instance.blackClick [i].SetActive (true); //active huynh quang kinh do vu khii se mua
			} else {
				controllUpdate.instance.blackClick [i].SetActive (false);
			}
		}
	}

    public void clickGun(int guns){ //clicl hien thi vu khi
        	controll_sound.Play2D (EffectName.update, 0); //tao am thanh update
	GameObject info_Gun = GameObject.Find("infor").gameObject; // lay script con quan tri
	controllUpdate.instance.intchar = guns; //bien vu khi
	save_inforVK skin_buyone = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (guns); //bien vu khi
	if (skin_buyone.BuyVK == false) { //neu chua mua thi hien thi thong so can mua
		if (LoadingScene.buy_VIP == false) {
			if (guns == 12) {
				controllUpdate.instance.txtUpdateGun.text = "BUY VIP";
			} else {
				controllUpdate.instance.CoinUpGun.text = skin_buyone.coinBuy.ToString (); //show coin update
				controllUpdate.instance.txtUpdateGun.text = "BUY";
			}
		}
		// Updatevk reads the same intchar field that the character screen uses, set above to the
		// weapon index. Clicking a weapon that is not yet owned therefore tries to buy it at once.
		Updatevk (); //goi di
	} else { //da mua roi thi hien thi thuoc tinh,up update
		if (LoadingScene.buy_VIP == false) {
			skin_buyone.BuyVK = true;
			for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count-1; i++) {
				save_inforVK infosung = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (i);
				if (i != guns) {
					infosung.SelectVK = false;
				} else {
					infosung.SelectVK = true;
				}
			}
			PlayerPrefs.SetInt ("trueVK", guns); //luu vu khi da chon vao saveing
			PlayerPrefs.Save ();
		} else {
			skin_buyone.BuyVK = true;
			for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count; i++) {
				save_inforVK infosung = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (i);
				if (i != guns) {
					infosung.SelectVK = false;
				} else {
					infosung.SelectVK = true;
				}
			}
			PlayerPrefs.SetInt ("trueVK", guns); //luu vu khi da chon vao saveing
			PlayerPrefs.Save ();
		}
		loading_shop.instance.saveUpdateVK ();
		loading_shop.instance.updateShopVK1 (); //showskin
	}
	// blackClickGun and objled are indexed for every entry of list_info, so both must hold at
	// least list_info.Count elements.
	for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count; i++) { //tao viec highlines
		if (i == guns) {
			controllUpdate.instance.blackClickGun [i].SetActive (true); //active huynh quang kinh do vu khii se mua
			controllUpdate.instance.objled [i].GetComponent<Animator> ().Play ("ondLed");
		} else {
			controllUpdate.instance.blackClickGun [i].SetActive (false);
			controllUpdate.instance.objled [i].GetComponent<Animator> ().Play ("offdLed");
		}
	}
	loading_shop.instance.SkeleGun.showVK (guns); //show skele gun
    }

    public void Updatevk(){ //update vu khi
	controll_sound.Play2D (EffectName.update, 0); //tao am thanh update
	int gunsss = controllUpdate.instance.intchar; //bien vu khi
	GameObject info_Gun = GameObject.Find("infor").gameObject; // lay script con quan tri
	save_inforVK skin_buyone = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (gunsss); //bien vu khi
	if (skin_buyone.BuyVK == false) { //neu chua mua
		// Weapon 12 is never bought with coins here; for it this method only logs.
		if (gunsss != 12) {
			if (ContrCoin.coin >= skin_buyone.coinBuy) { //neu du tien
				controllUpdate.instance.ButtUpGun.GetComponent<Image> ().sprite = controllUpdate.instance.imgUpdateColor [4]; //mua ok doi mau button
				// Only the level bonus lv_Vk*dameUp is truncated before it is added to dame. For
				// example, dame 20, lv_Vk 3, dameUp 1.5 gives 20 + 4 = 24.
				controllUpdate.instance.txt_dame.text = (skin_buyone.dame + (int)(skin_buyone.lv_Vk*skin_buyone.dameUp)).ToString(); //hien thi thong so bui dung mp hp
				controllUpdate.instance.txt_sldan.text = (skin_buyone.sldan + (int)(skin_buyone.lv_Vk*skin_buyone.sldanUp)).ToString(); // ^^ day la mp
				controllUpdate.instance.txt_Gunone.text = controllUpdate.instance.txt_nameGun [gunsss].text; //doan nay ten
				controllUpdate.instance.txtUpdateGun.text = "UPGRADE";
				ContrCoin.coin -= skin_buyone.coinBuy; //tru tien
				skin_buyone.BuyVK = true; //mua roi thi gan cai buyvk = true
				for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count; i++) {
					save_inforVK infosung = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (i);
					if (i != gunsss) {
						infosung.SelectVK = false;
					} else {
						infosung.SelectVK = true;
					}
					controllUpdate.instance.editColorVK (gunsss, 1); //showskin
				}
				// The chosen weapon index is persisted under "trueVK", which the pause and shop
				// screens read back.
				PlayerPrefs.SetInt ("trueVK", gunsss); //luu vu khi da chon vao saveing
				PlayerPrefs.Save();
				loading_shop.instance.updateShopVK1 ();
			} else { //khong du tien thi
				controllUpdate.instance.ButtUpGun.GetComponent<Image> ().sprite = controllUpdate.instance.imgUpdateColor [3]; //button mau do
				controllUpdate.instance.txt_dame.text = skin_buyone.dame.ToString(); //hien thi thong so bui dung mp hp
				controllUpdate.instance.txt_sldan.text = skin_buyone.sldan.ToString(); // ^^ day la mp
				controllUpdate.instance.txt_Gunone.text = controllUpdate.instance.txt_nameGun [gunsss].text; //doan nay ten
						if (LoadingScene.buy_VIP == false) {
						controllUpdate.instance.CoinUpGun.text = skin_buyone.coinBuy.ToString (); //show coin update
							if (gunsss == 12) {
								controllUpdate.instance.txtUpdateGun.text = "BUY VIP";
							} else {
								controllUpdate.instance.txtUpdateGun.text = "BUY";
							}
						} else {
								controllUpdate.instance.CoinUpGun.text = skin_buyone.coinBuy.ToString (); //show coin update
								controllUpdate.instance.txtUpdateGun.text = "BUY";
						}
				Debug.Log("het me tien roi, nap tien de");
				Controll_Home.instance.dailockOBJ.SetActive (true);
			}
		}else{ //neu la mua vip thi goi nhap
			Debug.Log("mua vip de");
		}
	} else { //da mua roi thi upgrade
		if (LoadingScene.buy_VIP == false) {
			if (gunsss == 12) {
				Debug.Log ("mua vip de");
			} else {
				controllUpdate.instance.txtUpdateGun.text = "UPDATE";
			}
			// Weapon upgrade price grows linearly with level: coinUpdate 150 at lv_Vk 2 costs 150
			// * 3 = 450. The level is raised in the loop below only after payment, so the next
			// press prices the new level.
			if (ContrCoin.coin >= skin_buyone.coinUpdate * (skin_buyone.lv_Vk + 1)) {
				ContrCoin.coin -= skin_buyone.coinUpdate * (skin_buyone.lv_Vk + 1); //tru tien
				skin_buyone.BuyVK = true; //mua roi thi gan cai buyvk = true
				for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count-1; i++) {
					save_inforVK infosung = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (i);
					if (i != gunsss) {
						infosung.SelectVK = false;
					} else {
						infosung.lv_Vk++;
						infosung.SelectVK = true;
					}
					controllUpdate.instance.editColorVK (gunsss, 1); //showskin
				}
				PlayerPrefs.SetInt ("trueVK", gunsss); //luu vu khi da chon vao saveing
				PlayerPrefs.Save();
			} else {
				Debug.Log("het me tien roi, nap tien de1");
				Controll_Home.instance.dailockOBJ.SetActive (true);
			}
		} else {
			// Same price as the non-VIP branch; the check and the deduction below must stay
			// identical.
			if (ContrCoin.coin >= skin_buyone.coinUpdate * (skin_buyone.lv_Vk + 1)) {
				ContrCoin.coin -= skin_buyone.coinUpdate * (skin_buyone.lv_Vk + 1); //tru tien
				skin_buyone.BuyVK = true; //mua roi thi gan cai buyvk = true
				for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count; i++) {
					save_inforVK infosung = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (i);
					if (i != gunsss) {
						infosung.SelectVK = false;
					} else {
						infosung.lv_Vk++;
						infosung.SelectVK = true;
					}
					controllUpdate.instance.editColorVK (gunsss, 1); //showskin
				}
				PlayerPrefs.SetInt ("trueVK", gunsss); //luu vu khi da chon vao saveing
				PlayerPrefs.Save ();
			} else {
				Debug.Log("het me tien roi, nap tien de2");
				Controll_Home.instance.dailockOBJ.SetActive (true);
			}
		}
		loading_shop.instance.updateShopVK1 ();
	}
	ContrCoin.saveCoin ();
	loading_shop.instance.saveUpdateVK ();
    }

    public void showVK(int vk){ //hien thi vu khi
    controll_sound.Play2D (EffectName.update, 0); //tao am thanh update
	controllUpdate.instance.intchar = vk; //bien vu khi
	GameObject info_Gun = GameObject.Find("infor"); // lay script con quan tri
	save_inforVK skin_buyone = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (vk); //bien vu khi
	if (skin_buyone.BuyVK == false) { //neu vu khi chua mua thi hien thi thong so can mua
			controllUpdate.instance.txt_dame.text = skin_buyone.dame.ToString(); //hien thi thong so bui dung mp hp
			controllUpdate.instance.txt_sldan.text = skin_buyone.sldan.ToString(); // ^^ day la mp
			controllUpdate.instance.txt_Gunone.text = controllUpdate.instance.txt_nameGun [vk].text; //doan nay ten
			controllUpdate.instance.txtUpdateGun.text = "UPDATE";
			if (LoadingScene.buy_VIP == false) {
			    controllUpdate.instance.CoinUpGun.text = skin_buyone.coinBuy.ToString (); //show coin update
				if (vk == 12) {
					controllUpdate.instance.txtUpdateGun.text = "BUY VIP";
				} else {
					controllUpdate.instance.txtUpdateGun.text = "BUY";
				}
			} else {
				controllUpdate.instance.CoinUpGun.text = skin_buyone.coinBuy.ToString (); //show coin update
				controllUpdate.instance.txtUpdateGun.text = "BUY";
			}
			controllUpdate.instance.ButtUpGun.GetComponent<Image> ().sprite = controllUpdate.instance.imgUpdateColor [3]; //button mau do
	} else { //da mua roi thi hien thi thuoc tinh,up update
			controllUpdate.instance.ButtUpGun.GetComponent<Image>().sprite = controllUpdate.instance.imgUpdateColor[4]; //mua ok doi mau button
			controllUpdate.instance.txt_dame.text = (skin_buyone.dame + (int)(skin_buyone.lv_Vk*skin_buyone.dameUp)).ToString(); //hien thi thong so bui dung mp hp
			controllUpdate.instance.txt_sldan.text = (skin_buyone.sldan + (int)(skin_buyone.lv_Vk*skin_buyone.sldanUp)).ToString(); // ^^ day la mp
			controllUpdate.instance.txt_Gunone.text = controllUpdate.instance.txt_nameGun [vk].text;//doan nay ten
			controllUpdate.instance.txtUpdateGun.text = "UPDATE"; //hien thi chu tren button
			if (LoadingScene.buy_VIP == false) {
				skin_buyone.BuyVK = true;
				for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count-1; i++) {
					save_inforVK infosung = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (i);
					if (i != vk) {
						infosung.SelectVK = false;
					} else {
						infosung.SelectVK = true;
					}
				}
				PlayerPrefs.SetInt ("trueVK", vk); //luu vu khi da chon vao saveing
				PlayerPrefs.Save ();
			} else {
				skin_buyone.BuyVK = true;
				for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count; i++) {
					save_inforVK infosung = info_Gun.GetComponent<saveBuy> ().getInforBuyShop (i);
					if (i != vk) {
						infosung.SelectVK = false;
					} else {
						infosung.SelectVK = true;
					}
				}
				PlayerPrefs.SetInt ("trueVK", vk); //luu vu khi da chon vao saveing
				PlayerPrefs.Save ();
			}
		loading_shop.instance.saveUpdateVK ();
			loading_shop.instance.updateShopVK1 (); //show skin
	}
		for (int i = 0; i < info_Gun.GetComponent<saveBuy> ().list_info.Count; i++) { //tao viec highlines
			if (i == vk) {
				controllUpdate.instance.blackClickGun [i].SetActive (true); //active huynh quang kinh do vu khii se mua
				controllUpdate.instance.objled [i].GetComponent<Animator> ().Play ("ondLed");
			} else {
				controllUpdate.instance.blackClickGun [i].SetActive (false);
				controllUpdate.instance.objled [i].GetComponent<Animator> ().Play ("offdLed");
			}
		}
		loading_shop.instance.SkeleGun.showVK (vk); //show skele gun

    }

public void clickShop(int a){
	controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
		if (a == 0) {

		} else if (a == 1) {
			loading_shop.instance.SkeleGun.showVK (PlayerPrefs.GetInt ("trueVK"));
		}
}
	/// <summary>
	/// Each index shows a rewarded ad. Coins are added, and the day is advanced and saved, only
	/// when the ad invokes the event.
	/// </summary>
	public void Daily(int a){
		controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
		int x = 0;
		// This closure is added after the reward listener in each branch, and UnityEvent calls
		// listeners in the order they were added. So when it runs, x already holds the amount just
		// credited. Swapping the AddListener order would show 0 in the popup while the coins are
		// still paid.
		UnityEngine.Events.UnityAction rewarded = () => { //after the row's reward is paid
			Controll_Home.instance.LVDay++;
			PlayerPrefs.SetInt ("Daily_day", Controll_Home.instance.LVDay);
			PlayerPrefs.Save ();
			controllUpdate.instance.DailyCoin [0].SetActive (true);
			controllUpdate.instance.DailyCoin [1].GetComponent<Text>().text = x.ToString();
			Scrpit_Coin.instance.saveCoin ();
			SaveLoad saving = new SaveLoad ();
			saving.saveDay ();
			StartCoroutine (dailyoff (0.5f));
			// Invoke finds offDailyCoin by its name string, so renaming that method would leave
			// the coin popup shown with no compile error.
			Invoke ("offDailyCoin", 3f);
		};
		if (a == 0) {
	    UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
				Scrpit_Coin.instance.coin += 100 * controllUpdate.instance.DoubleDaily;
				x = 100 * controllUpdate.instance.DoubleDaily;
			});
			watchEvent.AddListener(rewarded);
			BridgeController.instance.ShowRewardedAd(watchEvent);
		} else if (a == 1) {
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
				Scrpit_Coin.instance.coin += 200 * controllUpdate.instance.DoubleDaily;
				x = 200 * controllUpdate.instance.DoubleDaily;
			});
			watchEvent.AddListener(rewarded);
			BridgeController.instance.ShowRewardedAd(watchEvent);
		} else if (a == 2) {
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
				Scrpit_Coin.instance.coin += 300 * controllUpdate.instance.DoubleDaily;
				x = 300 * controllUpdate.instance.DoubleDaily;
			});
			watchEvent.AddListener(rewarded);
			BridgeController.instance.ShowRewardedAd(watchEvent);
		} else if (a == 3) {
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
				Scrpit_Coin.instance.coin += 400 * controllUpdate.instance.DoubleDaily;
				x = 400 * controllUpdate.instance.DoubleDaily;
			});
			watchEvent.AddListener(rewarded);
			BridgeController.instance.ShowRewardedAd(watchEvent);
		} else if (a == 4) {
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
				Scrpit_Coin.instance.coin += 500 * controllUpdate.instance.DoubleDaily;
				x = 500 * controllUpdate.instance.DoubleDaily;
			});
			watchEvent.AddListener(rewarded);
			BridgeController.instance.ShowRewardedAd(watchEvent);
		} else if (a == 5) {
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
				Scrpit_Coin.instance.coin += 600 * controllUpdate.instance.DoubleDaily;
				x = 600 * controllUpdate.instance.DoubleDaily;
			});
			watchEvent.AddListener(rewarded);
			BridgeController.instance.ShowRewardedAd(watchEvent);
		} else if (a == 6) {
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
				Scrpit_Coin.instance.coin += 700 * controllUpdate.instance.DoubleDaily;
				x = 700 * controllUpdate.instance.DoubleDaily;
			});
			watchEvent.AddListener(rewarded);
			BridgeController.instance.ShowRewardedAd(watchEvent);
		}
	}

	private void offDailyCoin(){
		controllUpdate.instance.DailyCoin [0].SetActive (false);
	}

	public void endDaily(int a){
		controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
		// Index 0 closes the panel without paying. Index 1 pays double through Daily1 after a
		// rewarded ad.
		if (a == 0) {
			StartCoroutine (dailyoff (0.2f));
		} else if (a == 1) {
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
				// DoubleDaily must be set before Daily1 runs, because Daily1 multiplies every
				// payout by it.
				controllUpdate.instance.DoubleDaily = 2;
				Daily1 (Controll_Home.instance.LVDay);
			});
			BridgeController.instance.ShowRewardedAd(watchEvent);
			
		}
	}

	public void Daily1(int a){
		controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
		// LVDay is advanced and saved before the coins are added. endDaily passes the LVDay value
		// read before this increment, so a selects the day being claimed.
		Controll_Home.instance.LVDay++;
		PlayerPrefs.SetInt ("Daily_day", Controll_Home.instance.LVDay);
		PlayerPrefs.Save ();
		int x = 0;
		// The reward is 100 times (a + 1) times DoubleDaily; for example, a = 2 with DoubleDaily 2
		// pays 600. Any a outside 0 to 6 pays nothing and shows 0, while LVDay has already been
		// advanced and saved above.
		if (a == 0) {
			Scrpit_Coin.instance.coin += 100 * controllUpdate.instance.DoubleDaily;
			x = 100 * controllUpdate.instance.DoubleDaily;
			Debug.Log ("ngay " + a);
		} else if (a == 1) {
			Scrpit_Coin.instance.coin += 200 * controllUpdate.instance.DoubleDaily;
			x = 200 * controllUpdate.instance.DoubleDaily;
			Debug.Log ("ngay " + a);
		} else if (a == 2) {
			Scrpit_Coin.instance.coin += 300 * controllUpdate.instance.DoubleDaily;
			x = 300 * controllUpdate.instance.DoubleDaily;
			Debug.Log ("ngay " + a);
		} else if (a == 3) {
			Scrpit_Coin.instance.coin += 400 * controllUpdate.instance.DoubleDaily;
			x = 400 * controllUpdate.instance.DoubleDaily;
			Debug.Log ("ngay " + a);
		} else if (a == 4) {
			Scrpit_Coin.instance.coin += 500 * controllUpdate.instance.DoubleDaily;
			x = 500 * controllUpdate.instance.DoubleDaily;
			Debug.Log ("ngay " + a);
		} else if (a == 5) {
			Scrpit_Coin.instance.coin += 600 * controllUpdate.instance.DoubleDaily;
			x = 600 * controllUpdate.instance.DoubleDaily;
			Debug.Log ("ngay " + a);
		} else if (a == 6) {
			Scrpit_Coin.instance.coin += 700 * controllUpdate.instance.DoubleDaily;
			x = 700 * controllUpdate.instance.DoubleDaily;
		}
		controllUpdate.instance.DailyCoin [0].SetActive (true);
		controllUpdate.instance.DailyCoin [1].GetComponent<Text>().text = x.ToString();
		Scrpit_Coin.instance.saveCoin ();
		SaveLoad saving = new SaveLoad ();
		saving.saveDay ();
		StartCoroutine (dailyoff (0.5f));
		// Both the panel close and the popup hide count scaled time, so they stall while
		// Time.timeScale is 0.
		Invoke ("offDailyCoin", 3f);
	}

	IEnumerator dailyoff(float seconds){
		yield return new WaitForSeconds (seconds);
		Controll_Home.instance.OBJ_Daily.SetActive (false);
	}
	public void checkCoinSOS(){
		controllUpdate.instance.checkCoinShop ();
	}

	public void ClickClose_Win(int a){
		controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
	    if (a == 0) {
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
	        // Time resumes only inside the ad callback, so the game stays paused until the
	        // rewarded ad invokes this event.
	        Time.timeScale = 1f;
			Debug.Log ("xem video roi nhe");
	        Controll_game.instance.objClose[0].SetActive(false);
			StickmanControl.instance.retunrChar ();
			});
			BridgeController.instance.ShowRewardedAd(watchEvent);

		} else if (a == 1) {
			// Time is restored before timemana starts, because its WaitForSeconds counts scaled
			// time.
			Time.timeScale = 1f;
			Debug.Log ("show best score");
			StartCoroutine (timemana (0f));
		} else if (a == 2) {
			Time.timeScale = 1f;
			LoadingScene.LoadScene (SceneName.main_Home, 1.2f, Color.black); //goi home
			controll_sound.Play2DLoopItem (2, false); 
		}else if (a == 3) {
			// The saved wave and the in-memory intWave are both reset before reloading, so the new
			// run starts at wave 0. Case 6 reloads without this reset and keeps the current wave.
			PlayerPrefs.SetInt ("WaveMap", 0);
			PlayerPrefs.Save ();
			LoadingScene.instance.intWave = 0;
			LoadingScene.instance.rdomALL ();
			LoadingScene.LoadScene (SceneName.main, 1.2f, Color.black); //goi home
			controll_sound.Play2DLoopItem (2, false); 
		}else if (a == 4) {
			Debug.Log ("share roi nhe");
		}else if (a == 5) {
			// The 100 coins are added and saved inside the ad callback, so nothing is paid unless
			// the ad invokes it.
			UnityEngine.Events.UnityEvent watchEvent = new UnityEngine.Events.UnityEvent();
	      	watchEvent.AddListener(() => { //set event khi win
			Debug.Log ("add coin");
			Scrpit_Coin.instance.coin += 100;
			Scrpit_Coin.instance.saveCoin (); 
			});
			BridgeController.instance.ShowRewardedAd(watchEvent);
		} else if (a == 6) {
			LoadingScene.instance.rdomALL ();
			LoadingScene.LoadScene (SceneName.main, 1.2f, Color.black);
		}
		else if (a == 7) {
			Time.timeScale = 1f;
			LoadingScene.instance.intWave = 0;
			PlayerPrefs.SetInt ("WaveMap", 0);
			PlayerPrefs.Save ();
			LoadingScene.LoadScene (SceneName.main_Home, 1.2f, Color.black); //goi home
			controll_sound.Play2DLoopItem (2, false); 
		}
	}

	/// <summary>
	/// Hides the close panel and then calls bestScore; with a delay of 0 this still waits for the
	/// coroutine to resume.
	/// </summary>
	IEnumerator timemana(float seconds){
		yield return new WaitForSeconds (seconds);
		Controll_game.instance.objClose[0].SetActive(false);
		Controll_game.instance.bestScore(0);
	}

	public void sound1(){
		controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
		controll_sound.instance.clickSound ();
	}
	public void music1(){
		controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
		controll_sound.instance.clickMusic ();
	}

	public void showlater(int a){
		if (a == 0) {
			Debug.Log ("deo baby");
		} else if (a == 1) {
			Debug.Log ("ok baby");
		}
	}
	public void dailock(int a){
		if (a == 0) {

		} else if (a == 1) {
		}
	}

	public void ShopCoin(int a){
		controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
		UnityStringEvent buttonEvent = new UnityStringEvent();
		if (a == 0) {
			// Coins are credited only inside the purchase callback. The amount in each listener
			// must match the product id passed on the same branch, since the call receives only
			// the id and this listener.
			buttonEvent.AddListener((string result) => { //set event khi win
				Scrpit_Coin.instance.coin += 1000;
				Scrpit_Coin.instance.saveCoin ();
			});
			LormeTix.Bridge.BridgeController.instance.PurchaseProduct("stickfight_coin_1000", buttonEvent);
		} else if (a == 1) {
			buttonEvent.AddListener((string result) => { //set event khi win
				Scrpit_Coin.instance.coin += 20000;
				Scrpit_Coin.instance.saveCoin ();
			});
			LormeTix.Bridge.BridgeController.instance.PurchaseProduct("stickfight_coin_20000", buttonEvent);

		} else if (a == 2) {
			buttonEvent.AddListener((string result) => { //set event khi win
				Scrpit_Coin.instance.coin += 50000;
				Scrpit_Coin.instance.saveCoin ();
			});
			LormeTix.Bridge.BridgeController.instance.PurchaseProduct("stickfight_coin_50000", buttonEvent);
		} else if (a == 3) {
			buttonEvent.AddListener((string result) => { //set event khi win
				Scrpit_Coin.instance.coin += 100000;
				Scrpit_Coin.instance.saveCoin ();
			});
			LormeTix.Bridge.BridgeController.instance.PurchaseProduct("stickfight_coin_100000", buttonEvent);
		}else if (a == 4) {
			buttonEvent.AddListener((string result) => { //set event khi win
				Scrpit_Coin.instance.coin += 500000;
				Scrpit_Coin.instance.saveCoin ();
			});
			LormeTix.Bridge.BridgeController.instance.PurchaseProduct("stickfight_coin_500000", buttonEvent);
		}
	}

	public void hacktien(){
		Scrpit_Coin.instance.coin += 100000;
		Scrpit_Coin.instance.saveCoin ();
	}

	public void fuckClick(){
		controll_sound.Play2D (EffectName.button_click, 0); //tao am thanh update
	}

	public void buttonXH(int a){
		if (a == 0) {
			BridgeController.instance.ShowLeaderBoard ();
		} else if (a == 1) {
			BridgeController.instance.ShareGame(); 
		}
	}
}
