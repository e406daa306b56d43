/*
 * Fills one page of the level book from a level number parsed from the page object's own name.
 * OnEnable maps that number to a zone, looks up the level code and info through levelsOrder and
 * LevelsData, and writes the name, star thresholds, attempts, time, record and earned stars. It
 * then lays out the star rows for the zone and decides whether the level is playable. openLevel
 * passes the level code to the LBstartButton. The share methods capture the screen and hand it,
 * with the text from getMessage, to AndroidSocialGate.
 */
using UnityEngine;
using System.Collections;
using System;

public class LBLevel : MonoBehaviour {

	public GameObject thumb; // картинка уровня
	public GameObject stats; // на левом листе задняя панель с отметками и очком
	public GameObject zamok; // его показывать вместо stats, когда закрыт уровень
	public GameObject[] emptyStars;
	public GameObject[] stars;
	public tk2dClippedSprite[] chartStars; // иконки звезд в таблице
	public tk2dTextMesh nameTxt; // название уровня
	public tk2dTextMesh to3star_int; //какое число броских нужно для 3 звезд
	public tk2dTextMesh to2star_int;
	public tk2dTextMesh to1star_int;
	public tk2dTextMesh attempts_int;
	public tk2dTextMesh timeSpendTxt;
	public tk2dTextMesh record_int;
	public GameObject content;
	public LBstartButton buttonPlay; // кнопка играть
	public GameObject buttonRed;

	public GameObject ploskost;
	public tk2dTextMesh starsStat;
	public tk2dTextMesh tip;

	bool opened;
	bool shifted; // строки таблицы зон 2 и 3 сдвинуты вверх
	/// <summary>
	/// One-based. The page object must be named by its number, such as "17", or int.Parse throws.
	/// </summary>
	int levelNum; // порядковый номер уровня
	int levelZone;
	int levelIndex;
	string levelCode;
	int record;
	int to3star;
	int to2star;
	int to1star;

	float distance;

	void OnEnable () {
		levelNum = int.Parse(this.name);
		// Levels 1-15 are zone 1, 16-30 zone 2, 31 and up zone 3; for example level 16 gives 2 and
		// level 31 gives 3.
		levelZone = levelNum >= 31 ? 3 : levelNum >= 16 ? 2 : 1;
		// levelsOrder is indexed from zero, so level 1 reads entry 0. Stat and perfectLevels are
		// indexed by levelNum itself.
		levelCode = levelsOrder.data.levels[levelNum-1];
		levelIndex = LevelsData.data.GetLevelIndexByCode(levelCode);

		// Names are stored as "english&russian"; the page shows the part for the language.
		string lvlName = LevelsData.data.Info[levelIndex].name; // название уровня подгружается по находу
		if(PlayerPrefs.GetString("Language") == "ru") nameTxt.text = lvlName.Remove(0, lvlName.IndexOf('&') + 1);
		else nameTxt.text = lvlName.Remove(lvlName.IndexOf('&'));



		// Tests the stored "english&russian" string, so about half its length stands for one
		// language. A 42-character string gives 21 > 20 and shrinks the title.
		if (LevelsData.data.Info[levelIndex].name.Length / 2 > 20) {
			nameTxt.scale = new Vector3(0.8f, 0.8f, 1);
		}

		to3star_int.text = GetGoodTextThrows(LevelsData.data.Info[levelIndex].to3star); // какие надо броски для 3 звезд
		to3star = LevelsData.data.Info[levelIndex].to3star;
		to2star_int.text = GetGoodTextThrows(LevelsData.data.Info[levelIndex].to2star);
		to2star = LevelsData.data.Info[levelIndex].to2star;
		to1star_int.text = GetGoodTextThrows(LevelsData.data.Info[levelIndex].to1star);
		to1star = LevelsData.data.Info[levelIndex].to1star;

		// попытки получить 3 звезды
		attempts_int.text = LevelsData.data.Stat[levelNum].attempts.ToString();

		// время затраченное на все попытки
		TimeSpan t = TimeSpan.FromSeconds(LevelsData.data.Stat[levelNum].timeSpend);
		// Total hours: 90061 seconds (1 day 1 h 1 min 1 s) shows as "25:01:01".
		timeSpendTxt.text = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);

		tip.gameObject.SetActive(false);

		// рекорд
		record = LevelsData.data.Stat[levelNum].record;
		// record is the best throw count, and 0 means the level has not been completed.
		if (record > 0) {
			record_int.text = GetGoodTextThrows(record);
			record_int.scale = new Vector3(0.7f, 0.7f, 1);
		}
		else {
			record_int.color = new Color(0.65f,0,0,1);
			if(PlayerPrefs.GetString("Language") == "ru") {
				record_int.text = "НЕ ПРОЙДЕН!";
			}
			else {
				record_int.scale = new Vector3(0.55f, 0.7f, 1);
				record_int.text = "UNCOMPLETED!";
			}
		}

		// заполнение звезд рекордов
		switch (levelZone) {
		case 1:
			// Fewer throws earn more stars. With to3star 5, to2star 8 and to1star 12, a record of
			// 7 lights two stars and a record of 13 lights none.
			if (record > 0 && record <= to1star) {
				int starsAmount = record <= to3star ? 3 : (record <=to2star) ? 2 : 1;

				for (int i = 1; i <= starsAmount; i++)
					stars[i-1].SetActive(true);
			}
			break;
		case 2:

			// Zone 2 hides the first star slot, so the two remaining empty and full stars are
			// placed left and right of centre at the same spots.
			emptyStars[1].transform.localPosition = new Vector3(-0.7f, 0.28f, 0);
			emptyStars[2].transform.localPosition = new Vector3(0.7f, 0.28f, 0);


			// These clip and offset values move the chart icons up to replace the hidden first
			// row; they are applied with -=, so only the first time the page is enabled.
			if (!shifted) {
				chartStars[1].ClipRect = new Rect(0.35f, 0, 1, 1);
				chartStars[1].gameObject.transform.localPosition -= new Vector3(0.1f, 0.2f, 0);


				chartStars[2].ClipRect = new Rect(0.35f, 0, 1, 1);
				chartStars[2].gameObject.transform.localPosition -= new Vector3(0.1f, 0.2f, 0);

				to2star_int.gameObject.transform.localPosition -= new Vector3(0f,0.2f,0);
				to3star_int.gameObject.transform.localPosition -= new Vector3(0f,0.2f,0);
			}

			stars[1].transform.localPosition = new Vector3(-0.7f, 0.28f, 0);
		
			stars[2].transform.localPosition = new Vector3(0.7f, 0.28f, 0);


			// These hide the one-star slot, its chart icon and its throw count, leaving only the
			// 2- and 3-star rows.
			Disable(stars[0]);
			Disable(emptyStars[0]);
			Disable(chartStars[0].gameObject);
			Disable(to1star_int.gameObject);

			// Shows the zone-1 stars collected against the number zone 2 needs.
			starsStat.text = MenuController.menu.z1_stars + "/" + MenuController.z2_need_stars;

			if(PlayerPrefs.GetString("Language") == "ru") {
				// The shortfall is needed minus collected; with 30 needed and 22 collected, the
				// English tip reads "COLLECT 8 STARS MORE TO PLAY".
				tip.text = "ПОЛУЧИТЕ ЕЩЕ " + GetGoodTextStars(MenuController.z2_need_stars - MenuController.menu.z1_stars) + " ЧТОБЫ ИГРАТЬ";
			}
			else {
				tip.text = "COLLECT " + GetGoodTextStars(MenuController.z2_need_stars - MenuController.menu.z1_stars) + " MORE TO PLAY";
			}

			// The loop starts at 2, so a 2-star result lights only stars[1] and a 3-star result
			// lights stars[1] and stars[2].
			if (record > 0 && record <= to2star) {
				int starsAmount = record <= to3star ? 3 : 2;
				
				for (int i = 2; i <= starsAmount; i++)
					stars[i-1].SetActive(true);
			}
			break;
		case 3:


			// Zone 3 keeps only the 3-star slot and centres it, and its chart row moves up two
			// rows (0.4) instead of one.
			emptyStars[2].transform.localPosition = new Vector3(0, 0.28f, 0);


			if (!shifted) {
				chartStars[2].ClipRect = new Rect(0.67f, 0, 1, 1);
				chartStars[2].gameObject.transform.localPosition -= new Vector3(0.2f, 0.4f, 0);

				to3star_int.gameObject.transform.localPosition -= new Vector3(0f,0.4f,0);
			}

			stars[2].transform.localPosition = new Vector3(0, 0.28f, 0);
	

			Disable(stars[0]);
			Disable(stars[1]);
			Disable(emptyStars[0]);
			Disable(emptyStars[1]);
			Disable(chartStars[0].gameObject);
			Disable(chartStars[1].gameObject);
			Disable(to1star_int.gameObject);
			Disable(to2star_int.gameObject);

			// Zone 3 counts zones 1 and 2 together against its own requirement.
			starsStat.text = (MenuController.menu.z1_stars + MenuController.menu.z2_stars) + "/" + MenuController.z3_need_stars;

			if(PlayerPrefs.GetString("Language") == "ru") {
				tip.text = "СОБЕРИТЕ ЕЩЕ " + GetGoodTextStars(MenuController.z3_need_stars - MenuController.menu.z1_stars - MenuController.menu.z2_stars) + " ЧТОБЫ ИГРАТЬ";
			}
			else {
				tip.text = "COLLECT " + GetGoodTextStars(MenuController.z3_need_stars - MenuController.menu.z1_stars - MenuController.menu.z2_stars) + " MORE TO PLAY";
			}

			if (record > 0 && record <= to3star) stars[2].SetActive(true);

			break;
		}
		// Marks that the one-time -= offsets above have been applied. Later enables of this
		// component skip them, so repeated enables do not keep shifting the rows.
		shifted = true;

		// открыт ли уровень, или надо сделать его красным
		if (DataController.data.proVer) openLevel();
		else if (levelNum <= 31) {
			if (levelZone <= DataController.data.currentZone) openLevel();
			else {
				opened = false;
				buttonPlay.gameObject.SetActive(false);
				buttonRed.SetActive(true);
			}
		}
		else {
			// Beyond level 31 each level opens only when the previous level has a record, read
			// from Stat[levelNum - 1]. A locked page also swaps the stats panel for zamok.
			if (LevelsData.data.Stat[levelNum-1].record > 0) openLevel();
			else {
				opened = false;
				buttonPlay.gameObject.SetActive(false);
				buttonRed.SetActive(true);
				Disable(stats);
				zamok.SetActive(true);
			}

			// For these levels this text replaces any star tip set in the zone switch, whether or
			// not the level opened.
			if(PlayerPrefs.GetString("Language") == "ru") tip.text = "ПРОЙДИТЕ ПРЕДЫДУЩИЙ УРОВЕНЬ";
			else tip.text = "COMPLETE PREVIOUS LEVEL";
		}
	}

	/// <summary>
	/// Swaps the red button for Play, hides the tip and hands the level code to the Play button,
	/// which loads the scene of that name.
	/// </summary>
	public void openLevel() {
		opened = true;
		buttonPlay.gameObject.SetActive(true);
		buttonRed.SetActive(false);
		tip.gameObject.SetActive(false);
		buttonPlay.levelCode = levelCode;
	}

	/// <summary>
	/// Shows the tip text prepared in OnEnable.
	/// </summary>
	public void showTip() {
		tip.gameObject.SetActive(true);
	}


	/// <summary>
	/// Russian uses the singular for a last digit of 1, a paucal form for 2-4 and the genitive
	/// plural otherwise; 11-14 always take the genitive plural.
	/// </summary>
	public string GetGoodTextThrows(int throws) { // получение кол-ва бросков + правильное окончание слова
		string text = string.Empty;
		if(PlayerPrefs.GetString("Language") == "ru") {
			// The selector becomes 0 for 11-14 so they fall to the default. For example 22 selects
			// 2 and gives "22 БРОСКА", 112 selects 0 and gives "112 БРОСКОВ".
			switch (throws % 100 >= 11 && throws % 100 <= 14 ? 0 : throws % 10) {
			case 1 :
				text = throws + " БРОСОК";
				break;
			case 2 :
				text = throws + " БРОСКА";
				break;
			case 3 :
				text = throws + " БРОСКА";
				break;
			case 4 :
				text = throws + " БРОСКА";
				break;
			default :
				text = throws.ToString() + " БРОСКОВ";
				break;
			}
		}
		else {
			if(throws == 1) text = throws.ToString() + " THROW";
			else text = throws.ToString() + " THROWS";
		}
		return text;
	}

	public string GetGoodTextStars(int stars) { // получение кол-ва зеведочек + правильное окончание слова
		string text = string.Empty;
		if(PlayerPrefs.GetString("Language") == "ru") {
			// As throws: the last digit decides, and 11-14 take the genitive plural.
			switch (stars % 100 >= 11 && stars % 100 <= 14 ? 0 : stars % 10) {
			case 1 :
				text = " ЗВЕЗДУ";
				break;
			case 2 :
				text = " ЗВЕЗДЫ";
				break;
			case 3 :
				text = " ЗВЕЗДЫ";
				break;
			case 4 :
				text = " ЗВЕЗДЫ";
				break;
			default :
				text = " ЗВЕЗД";
				break;
			}
			text = stars + text;
		}
		else {
			// Only exactly 1 takes the singular; 0 gives "0 STARS".
			if(stars == 1) text = stars.ToString() + " STAR";
			else text = stars.ToString() + " STARS";
		}
		return text;
	}
	/// <summary>
	/// Each share button starts the same coroutine with a different target key, and shareOther
	/// passes an empty key.
	/// </summary>
	public void shareTwitter () {
		StartCoroutine(PostScreenshot("twi"));
	}
	public void shareVK () {
		StartCoroutine(PostScreenshot("vk"));
	}
	public void shareFB () {
		StartCoroutine(PostScreenshot("face"));
	}
	public void shareOther () {
		StartCoroutine(PostScreenshot(string.Empty));
	}
	IEnumerator PostScreenshot (string api) {
		// Waits until the frame has finished rendering, so ReadPixels copies the complete screen
		// image.
		yield return new WaitForEndOfFrame();
		var width = Screen.width;
		var height = Screen.height;
		// A full-screen RGB24 texture without mipmaps; Apply uploads the read pixels to it.
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		//load the pixels
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();

		// The caption text is fixed, while the message comes from getMessage plus a store link.
		AndroidSocialGate.StartShareIntent("Мой результат", getMessage() + " " + "https://play.google.com/store/apps/details?id=com.lorlevia.brickdown2", tex, api);
		
		// The texture is destroyed once the share call returns.
		Destroy(tex);
	}
	/// <summary>
	/// Builds the share text from the name part for the current language, the best record from Stat
	/// and the star count from perfectLevels.
	/// </summary>
	public string getMessage () {
		string msg;
		string lvlName = LevelsData.data.Info[levelIndex].name;

		if(PlayerPrefs.GetString("Language") == "ru") {
			lvlName = lvlName.Remove(0, lvlName.IndexOf('&') + 1);

			// A star value of 3, 2 or 1 adds a phrase, and any other value adds nothing.
			string starsPart = DataController.data.perfectLevels[levelNum] == 3 ? "и получил 3 звезды" : 
				(DataController.data.perfectLevels[levelNum] == 2 ? "и получил 2 звезды" : 
				(DataController.data.perfectLevels[levelNum] == 1 ? "и получил 1 звездy" : string.Empty));
			if (LevelsData.data.Stat[levelNum].record > 0)
				msg = "Я в игре BrickDown NextGen прошел уровень \'" + lvlName + "\' за " + GetGoodTextThrows(LevelsData.data.Stat[levelNum].record).ToLower() + " " + starsPart + "!";
			else msg = "Никак не могу пройти уровень \'" + lvlName + "\' в игре BrickDown NextGen!";
		}
		else {
			lvlName = lvlName.Remove(lvlName.IndexOf('&'));

			string starsPart = DataController.data.perfectLevels[levelNum] == 3 ? "and won 3 stars" : 
				(DataController.data.perfectLevels[levelNum] == 2 ? "and won 2 stars" : 
				(DataController.data.perfectLevels[levelNum] == 1 ? "and won 1 star" : string.Empty));
			if (LevelsData.data.Stat[levelNum].record > 0)
				msg = "I've completed level \'" + lvlName + "\' for " + GetGoodTextThrows(LevelsData.data.Stat[levelNum].record).ToLower() + " " + starsPart + " in BrickDown NextGen!";
			else msg = "Can't complete level \'" + lvlName + "\' in BrickDown NextGen!";
		}

		return msg;
	}

	/// <summary>
	/// Hides the object passed in; OnEnable uses it to drop the star slots a zone does not use.
	/// </summary>
	public void Disable(GameObject o) {
		o.SetActive(false);
	}


}
