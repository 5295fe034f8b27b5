/*
 * Advances the corridor's hint step as the player moves between views and uses items, and shows or
 * hides the hint button to match. Start wires seven events by list index, restores the book-opened
 * flag and raises the stored step if key or tape and stick were picked earlier. Each handler calls
 * HideArrow first so no arrow stays up across a view change.
 */
using System;
using System.Collections.Generic;
using GlobalScripts;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene7Corridor
{
	public class Scene7HintChangeController : MonoBehaviour
	{
		/// <summary>
		/// Start binds each index to one handler and expects the named component on that object, so
		/// the order cannot change.
		/// </summary>
		public List<GameObject> changeHintObjects;//0-to book,1-out book,2-book opened,3-to ledder,4-out of ledder,5-curtian react,6-skeleton react
		public GameObject hintButton;

		private int itemCounter;
		private bool bookOpened;
		private bool kitchenKeyPicked;

		private void Start()
		{
			changeHintObjects[0].GetComponent<OnClickSetActiveObjects>().OnPress += ToBook;
			changeHintObjects[1].GetComponent<OnClickSetActiveObjects>().OnPress += OutBook;
			changeHintObjects[2].GetComponent<BookGameLogic>().boxOpen += BookOpened;
			changeHintObjects[3].GetComponent<OnClickSetActiveObjects>().OnPress += ToLedder;
			changeHintObjects[4].GetComponent<OnClickSetActiveObjects>().OnPress += OutOfLedder;
			changeHintObjects[5].GetComponent<OnReactWithItemCheckpointChange>().OnReact += OnCurtianReact;
			changeHintObjects[6].GetComponent<OnReactWithItemCheckpointChange>().OnReact += OnSkeletonReact;

			bookOpened = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "BookOpened"));
			kitchenKeyPicked = Convert.ToBoolean(PlayerPrefs.GetInt("KitchenKeyPicked"));

			// Only step 2 is raised, so a player who has already got further keeps their later
			// step.
			if (kitchenKeyPicked && hintButton.GetComponent<Scene7Hint>().HintSubnumber == 2)
			{
				hintButton.GetComponent<Scene7Hint>().HintSubnumber = 3;
			}
			// When both items are held, step 3 moves to 4 and the button is hidden whatever the
			// step is.
			if (PlayerPrefs.GetInt("ScotchTapePicked") == 1 && PlayerPrefs.GetInt("MetalStickPicked") == 1)
			{				
				if (hintButton.GetComponent<Scene7Hint>().HintSubnumber == 3)
				{
					hintButton.GetComponent<Scene7Hint>().HintSubnumber = 4;
				}
                hintButton.SetActive(false);
			}
            if(hintButton.GetComponent<Scene7Hint>().HintSubnumber == 6)
            {
                hintButton.SetActive(false);
            }

			// Clears the shared hint callbacks so nothing assigned to them earlier runs in this
			// scene.
			AdditionalUIItemsController.Instance.OnHintOpen = null;
			AdditionalUIItemsController.Instance.OnHintClose = null;
			SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
		}

		//Кнопка на лестнице
		public void ToLedder()
		{
			hintButton.GetComponent<Scene7Hint>().HideArrow();
			// On the ladder the button shows only when tape, stick and fork are all picked and the
			// final step 6 is not reached.
			if (PlayerPrefs.GetInt("ScotchTapePicked") == 1 && PlayerPrefs.GetInt("MetalStickPicked") == 1 && PlayerPrefs.GetInt("ForkPicked")==1)
			{
                if (hintButton.GetComponent<Scene7Hint>().HintSubnumber != 6)
                {
                    hintButton.SetActive(true);
                }
                else
                {
                    hintButton.SetActive(false);
                }
            }
			else
			{
				hintButton.SetActive(false);
			}
		}
		//Кнопка НЕ на лестнице
		public void OutOfLedder()
		{
			hintButton.GetComponent<Scene7Hint>().HideArrow();
			// Off the ladder the button hides only with both items held and the step past 3;
			// otherwise it reappears.
			if (PlayerPrefs.GetInt("ScotchTapePicked") == 1 && PlayerPrefs.GetInt("MetalStickPicked") == 1 && hintButton.GetComponent<Scene7Hint>().HintSubnumber>3)
			{
				hintButton.SetActive(false);
			}
			else
			{
				hintButton.SetActive(true);
			}
		}
		public void OnCurtianReact()
		{
			hintButton.GetComponent<Scene7Hint>().HideArrow();
			hintButton.GetComponent<Scene7Hint>().HintSubnumber = 5;
		}
		public void OnSkeletonReact()
		{
			hintButton.GetComponent<Scene7Hint>().HideArrow();
			hintButton.GetComponent<Scene7Hint>().HintSubnumber = 6;
			hintButton.SetActive(false);
		}
		//Кнопка на книгу
		public void ToBook()
		{
			hintButton.GetComponent<Scene7Hint>().HideArrow();
			// Math.Max stops the step going backwards: 0 becomes 1, but 4 stays 4.
			hintButton.GetComponent<Scene7Hint>().HintSubnumber = Math.Max(1, hintButton.GetComponent<Scene7Hint>().HintSubnumber);
		}
		//Кнопка не на книгу
		public void OutBook()
		{
			hintButton.GetComponent<Scene7Hint>().HideArrow();
			if (bookOpened)
			{
				hintButton.GetComponent<Scene7Hint>().HintSubnumber = Math.Max(2, hintButton.GetComponent<Scene7Hint>().HintSubnumber);
			}
			else
			{
				// If the book was never opened, leaving it resets the step to 0 even from a higher
				// step.
				hintButton.GetComponent<Scene7Hint>().HintSubnumber = 0;
			}
		}

		//Открыл книгу
		public void BookOpened()
		{
			// Saved so that Start restores bookOpened on the next load of this scene.
			PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "BookOpened", 1);
			bookOpened = true;
		}
	}
}
