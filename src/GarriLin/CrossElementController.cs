/*
 * Shows one promoted game's tile. Each frame, Update writes the info panel's Title and PlayButton
 * texts for CrossHeadController.choosedLanguage, and IconPress opens or closes that panel with its
 * TweenPosition. All tiles share one CrossHeadController.activeElement, so opening a tile first
 * closes the tile that is already open. LinkPress sends url to Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarriLin
{
	public class CrossElementController : MonoBehaviour
	{
		public bool isActive = false;

		public string url;

		public string en_name;
		public string ru_name;
		public string de_name;
		public string es_name;
		public string pt_name;
		public string fr_name;
		public string cn_name;

		private string play_ru = "ИГРАТЬ";
		private string play_en = "PLAY";
		private string play_de = "SPIELEN";
		private string play_es = "JUGAR";
		private string play_pt = "TOQUE";
		private string play_fr = "JOUER";
		private string play_cn = "玩";

		/// <summary>
		/// Children are found by name every frame, so InfoPanel must hold Title and PlayButton
		/// objects, each with a Text component.
		/// </summary>
		private void Update()
		{
			var nameTitle = transform.Find("InfoPanel").Find("Title").gameObject;
			var playButton = transform.Find("InfoPanel").Find("PlayButton").gameObject;

			switch (CrossHeadController.choosedLanguage)
			{
				case AvailableLangs.en:
					nameTitle.GetComponent<Text>().text = en_name;
					playButton.GetComponent<Text>().text = play_en;
					break;
				case AvailableLangs.ru:
					nameTitle.GetComponent<Text>().text = ru_name;
					playButton.GetComponent<Text>().text = play_ru;
					break;
				case AvailableLangs.de:
					nameTitle.GetComponent<Text>().text = de_name;
					playButton.GetComponent<Text>().text = play_de;
					break;
				case AvailableLangs.es:
					nameTitle.GetComponent<Text>().text = es_name;
					playButton.GetComponent<Text>().text = play_es;
					break;
				case AvailableLangs.pt:
					nameTitle.GetComponent<Text>().text = pt_name;
					playButton.GetComponent<Text>().text = play_pt;
					break;
				case AvailableLangs.fr:
					nameTitle.GetComponent<Text>().text = fr_name;
					playButton.GetComponent<Text>().text = play_fr;
					break;
				case AvailableLangs.cn:
					nameTitle.GetComponent<Text>().text = cn_name;
					playButton.GetComponent<Text>().text = play_cn;
					break;
				// Other languages get the English title but keep whatever play text was set last.
				default:
					nameTitle.GetComponent<Text>().text = en_name;
					break;
			}

			// A name left empty or set to one space falls back to English, e.g. an empty pt_name
			// shows en_name.
			if (nameTitle.GetComponent<Text>().text == string.Empty || nameTitle.GetComponent<Text>().text == " ")
			{
				nameTitle.GetComponent<Text>().text = en_name;
			}
		}

		public void IconPress()
		{
			var infoPanel = transform.Find("InfoPanel").gameObject;
			var headController = FindObjectOfType<CrossHeadController>();

			if (!isActive)
			{
				if (headController.activeElement != null)
				{
					// That tile's IconPress takes its else branch: it reverses its tween, clears
					// activeElement and flips its isActive to false.
					headController.activeElement.GetComponent<CrossElementController>().IconPress();
				}

				headController.activeElement = gameObject;
				infoPanel.GetComponent<TweenPosition>().Play();
			}
			else
			{
				infoPanel.GetComponent<TweenPosition>().PlayReverse();
				headController.activeElement = null;
			}

			// The flip comes after either branch, and the click sound plays on both open and
			// close.
			isActive = !isActive;
			GetComponent<AudioSource>().Play();
		}

		public void LinkPress()
		{
			Application.OpenURL(url);
		}
	}
}
