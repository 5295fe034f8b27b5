/*
 * Drives the children's room hint steps from puzzle events and view changes. Start binds ten
 * events by list index, restores the puzzle, wall and box flags from PlayerPrefs and hides the
 * button if step 4 was already reached. Progress events set a fixed step and save their flag, and
 * view handlers derive the step from those flags. Each handler calls HideArrow first.
 */
using System;
using System.Collections.Generic;
using GlobalScripts;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Scene8ChidrensRoom
{
	public class Scene8HintChangeController : MonoBehaviour
	{
		/// <summary>
		/// Start relies on this order. Indexes 4 and 7 both lead to ToRightSide and 5 and 9 to
		/// ToLeftSide, through different click components.
		/// </summary>
		public List<GameObject> changeHintObjects;//0-openBox,1-game win, 2-open alphabet, 3-hammer on wall, 4-to right, 5-to left, 6-to alphabet zoom, 7-to right, 8-to dolls zoom, 9-to left
		public GameObject hintButton;

		private int itemCounter;
		private bool pazzleSolved;
		private bool wallCrashed;
        private bool boxOpened;

		private void Start()
		{
			changeHintObjects[0].GetComponent<OnReactWithItemCheckpointChange>().OnReact += OpenBox;
			changeHintObjects[1].GetComponent<DollsMinigame>().onWin += GameWin;
			changeHintObjects[2].GetComponent<AlphabetDoorClickCounter>().onOpen += OpenAlphabet;
			changeHintObjects[3].GetComponent<OnReactWithItemCheckpointChange>().OnReact += HammerOnWall;
			changeHintObjects[4].GetComponent<OnColliderClickCheckpointChange>().OnReact += ToRightSide;
			changeHintObjects[5].GetComponent<OnColliderClickCheckpointChange>().OnReact += ToLeftSide;
			changeHintObjects[6].GetComponent<OnClickSetActiveObjects>().OnPress += ToAlphabetZoom;
			changeHintObjects[7].GetComponent<OnClickSetActiveObjects>().OnPress += ToRightSide;
			changeHintObjects[8].GetComponent<OnClickSetActiveObjects>().OnPress += ToDollsZoom;
			changeHintObjects[9].GetComponent<OnClickSetActiveObjects>().OnPress += ToLeftSide;
			pazzleSolved = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "Pazzle"));
			wallCrashed = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "WallCrashed"));
			boxOpened = Convert.ToBoolean(PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "BoxOpened"));
            // Step 4 follows the crashed wall, so the button stays hidden on load.
            if (hintButton.GetComponent<Scene8Hint>().HintSubnumber == 4)
            {
                hintButton.SetActive(false);
            }


			// Clears the shared hint callbacks so nothing assigned to them earlier runs in this
			// scene.
			AdditionalUIItemsController.Instance.OnHintOpen = null;
			AdditionalUIItemsController.Instance.OnHintClose = null;
			SimpleQuest.Instance.Inventory.onItemAddedHintChange = null;
		}

		public void OpenBox()
		{
			hintButton.GetComponent<Scene8Hint>().HideArrow();
			hintButton.GetComponent<Scene8Hint>().HintSubnumber = 1;
			PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "BoxOpened", 1);
			boxOpened = true;

		}

		public void GameWin()
		{
			hintButton.GetComponent<Scene8Hint>().HideArrow();
			// After the dolls are solved the step becomes 5, and the button stays hidden until the
			// next view change.
			hintButton.GetComponent<Scene8Hint>().HintSubnumber = 5;
			PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Pazzle", 1);
			pazzleSolved = true;
			hintButton.SetActive(false);
		}

		public void OpenAlphabet()
		{
			hintButton.GetComponent<Scene8Hint>().HideArrow();
			hintButton.GetComponent<Scene8Hint>().HintSubnumber = 3;
			hintButton.SetActive(true);

		}

		public void HammerOnWall()
		{
			hintButton.GetComponent<Scene8Hint>().HideArrow();
			hintButton.GetComponent<Scene8Hint>().HintSubnumber = 4;
			PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "WallCrashed", 1);
			wallCrashed = true;
			hintButton.SetActive(false);

		}

		public void ToRightSide()
        {
			hintButton.GetComponent<Scene8Hint>().HideArrow();
			// On the right side the button shows only after the dolls puzzle and before the wall
			// is crashed. The step becomes 2 unless the alphabet door has already set it to 3.
			if (pazzleSolved && hintButton.GetComponent<Scene8Hint>().HintSubnumber != 4)
            {
				if (hintButton.GetComponent<Scene8Hint>().HintSubnumber != 3)
					hintButton.GetComponent<Scene8Hint>().HintSubnumber = 2;
				hintButton.SetActive(true);
			}
            else
            {
                hintButton.SetActive(false);
            }
			hintButton.GetComponent<Scene8Hint>().arrowsParent.SetActive(false);
		}

		public void ToLeftSide()
        {
			hintButton.GetComponent<Scene8Hint>().HideArrow();
			if (wallCrashed)
			{
				hintButton.SetActive(false);
			}
			else
			{
                // A solved puzzle gives step 5, an opened box gives 1 and otherwise the step is 0.
                // For example, an open box with the dolls unsolved gives step 1.
                if (pazzleSolved)
                {
                    hintButton.GetComponent<Scene8Hint>().HintSubnumber = 5;
                }
                else if (boxOpened)
                {
                    hintButton.GetComponent<Scene8Hint>().HintSubnumber = 1;
                }
                else
                {
                    hintButton.GetComponent<Scene8Hint>().HintSubnumber = 0;
                }
                hintButton.SetActive(true);
			}
		}

		/// <summary>
		/// Zoomed views hide both the button and the arrows.
		/// </summary>
		public void ToAlphabetZoom()
        {
			hintButton.GetComponent<Scene8Hint>().HideArrow();
			hintButton.SetActive(false);
			hintButton.GetComponent<Scene8Hint>().arrowsParent.SetActive(false);
		}

		public void ToDollsZoom()
		{
			hintButton.GetComponent<Scene8Hint>().HideArrow();
			hintButton.GetComponent<Scene8Hint>().arrowsParent.SetActive(false);
			hintButton.SetActive(false);
		}
	}
}
