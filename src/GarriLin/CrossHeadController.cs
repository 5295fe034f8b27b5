/*
 * Start resets the language flag, creates the parallel lists, stretches the rope and records the
 * scroll area's resting offsets, then starts the download coroutine. The coroutine strips #
 * comments, splits the text into ten fields per app, and for every app except the current one
 * fetches its icon, clones the element prefab and pushes the scroll area out by one row. Each
 * frame, Update eases the scroll area back to rest, which gives the slide-in, keeps the rope on
 * the content edge and recomputes the language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GarriLin
{
    public class CrossHeadController : MonoBehaviour
    {
        /// <summary>
        /// The entry whose bundle equals this one is skipped, so the running app never lists
        /// itself.
        /// </summary>
        public string currentAppBundle;
        public string url;

        [HideInInspector]
        public GameObject activeElement;
        public GameObject crossElement;
        public GameObject contentList;
        public GameObject rope;
        public RectTransform scrollRect;

        /// <summary>
        /// When true, rows are added after earlier ones and the scroll area shifts down instead of
        /// up, and the rope's fixed and moving edges swap.
        /// </summary>
        public bool verticalInverse;

        /// <summary>
        /// Recomputed every frame in Update; static so other code can read the choice without a
        /// reference to this component.
        /// </summary>
        public static AvailableLangs choosedLanguage;

        /// <summary>
        /// These ten lists are parallel: index i in each belongs to the same app.
        /// </summary>
        List<string> appName_ru;
        List<string> appName_en;
        List<string> appName_de;
        List<string> appName_es;
        List<string> appName_pt;
        List<string> appName_fr;
        List<string> appName_cn;
        List<string> iconName;
        List<string> appBundle;
        List<string> appid;

        string textFromWWW;
        bool deserializeFinished;

        /// <summary>
        /// Resting offsets, captured in Start before any row is added; Update always animates back
        /// toward them.
        /// </summary>
        float startMaxOffsetY;
        float startMinOffsetY;

        /// <summary>
        /// Units per second; at 150 and 0.02 s per frame the offsets move 3 units a frame.
        /// </summary>
        public float animationSpeed = 150;

        // Use this for initialization
        void Start()
        {
            // With the flag at 0 the device language decides until something sets it to 1 during
            // this run; after that the saved "language" value is used, with anything but rus
            // giving English.
            PlayerPrefs.SetInt("LanguageHasBeenChanged", 0);

            appName_ru = new List<string>();
            appName_en = new List<string>();
            appName_de = new List<string>();
            appName_es = new List<string>();
            appName_pt = new List<string>();
            appName_fr = new List<string>();
            appName_cn = new List<string>();

            iconName = new List<string>();
            appBundle = new List<string>();
            appid = new List<string>();

            // Stretches the rope 500 units past one edge; Update pins its other edge to the
            // content every frame.
            if (verticalInverse)
            {
                rope.GetComponent<RectTransform>().offsetMin = new Vector2(0, -500);
            }
            else
            {
                rope.GetComponent<RectTransform>().offsetMax = new Vector2(0, 500);
            }

            startMaxOffsetY = scrollRect.offsetMax.y;
            startMinOffsetY = scrollRect.offsetMin.y;

            StartCoroutine(DownloadData());
        }

        // Update is called once per frame
        void Update()
        {
            if (PlayerPrefs.GetInt("LanguageHasBeenChanged") == 1)
            {
                switch (PlayerPrefs.GetString("language"))
                {
                    case "rus": choosedLanguage = AvailableLangs.ru; break;
                    case "eng": choosedLanguage = AvailableLangs.en; break;
                    default: choosedLanguage = AvailableLangs.en; break;
                }
            }
            else
            {
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.English: choosedLanguage = AvailableLangs.en; break;
                    case SystemLanguage.Russian: choosedLanguage = AvailableLangs.ru; break;
                    case SystemLanguage.German: choosedLanguage = AvailableLangs.de; break;
                    case SystemLanguage.Spanish: choosedLanguage = AvailableLangs.es; break;
                    case SystemLanguage.Portuguese: choosedLanguage = AvailableLangs.pt; break;
                    case SystemLanguage.French: choosedLanguage = AvailableLangs.fr; break;
                    case SystemLanguage.ChineseSimplified: choosedLanguage = AvailableLangs.cn; break;
                    default: choosedLanguage = AvailableLangs.en; break;
                }
            }

            // Moves the top offset toward rest by animationSpeed * deltaTime and clamps so it
            // never overshoots.
            if (scrollRect.offsetMax.y < startMaxOffsetY)
            {
                float y = (scrollRect.offsetMax.y + animationSpeed * Time.deltaTime);
                if (y > startMaxOffsetY)
                {
                    y = startMaxOffsetY;
                }
                scrollRect.offsetMax = new Vector2(scrollRect.offsetMax.x, y);
            }
            else if (scrollRect.offsetMax.y > startMaxOffsetY)
            {
                float y = (scrollRect.offsetMax.y - animationSpeed * Time.deltaTime);
                if (y < startMaxOffsetY)
                {
                    y = startMaxOffsetY;
                }
                scrollRect.offsetMax = new Vector2(scrollRect.offsetMax.x, y);
            }

            // Same easing for the bottom offset, so both edges move together and the area keeps
            // its height.
            if (scrollRect.offsetMin.y < startMinOffsetY)
            {
                float y = (scrollRect.offsetMin.y + animationSpeed * Time.deltaTime);
                if (y > startMinOffsetY)
                {
                    y = startMinOffsetY;
                }
                scrollRect.offsetMin = new Vector2(scrollRect.offsetMin.x, y);
            }
            else if (scrollRect.offsetMin.y > startMinOffsetY)
            {
                float y = (scrollRect.offsetMin.y - animationSpeed * Time.deltaTime);
                if (y < startMinOffsetY)
                {
                    y = startMinOffsetY;
                }
                scrollRect.offsetMin = new Vector2(scrollRect.offsetMin.x, y);
            }


            // Keeps the rope's free edge 40 units inside the content's matching edge, so it
            // follows the list as it moves.
            if (verticalInverse)
            {
                rope.GetComponent<RectTransform>().offsetMax = new Vector2(0, contentList.GetComponent<RectTransform>().offsetMax.y - 40);
            }
            else
            {
                rope.GetComponent<RectTransform>().offsetMin = new Vector2(0, contentList.GetComponent<RectTransform>().offsetMin.y + 40);
            }
        }

        IEnumerator DownloadData()
        {
            WWW www = new WWW(url);
            // On error nothing is parsed and the lists stay empty, so no rows appear.
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("Ooops, something went wrong...");
                Debug.Log(www.error);
            }
            else
            {
                textFromWWW = www.text;
                // Stripped first so that | and newlines inside comments are not read as fields.
                textFromWWW = RemoveComments(textFromWWW);
                Debug.Log("resultText = " + textFromWWW);

                // Each record holds names in en, ru, de, es, pt, fr, cn order, then icon file,
                // bundle id and store id. Once the data ends the rest of the set adds nothing, so a
                // partial last record gets no store id and no row.
                while (!deserializeFinished)
                {
                    AddNextPart(appName_en);
                    AddNextPart(appName_ru);
                    AddNextPart(appName_de);
                    AddNextPart(appName_es);
                    AddNextPart(appName_pt);
                    AddNextPart(appName_fr);
                    AddNextPart(appName_cn);
                    AddNextPart(iconName);
                    AddNextPart(appBundle);
                    AddNextPart(appid);
                }

                // Icons load one at a time and each row is added when its icon arrives, so rows
                // appear in sequence.
                for (int i = 0; i < appid.Count; i++)
                {
                    if (currentAppBundle != appBundle[i])
                    {
                        string iconUrl = "http://www.cross-promo.example/cross/icon/" + iconName[i];
                        WWW iconWWW = new WWW(iconUrl);
                        yield return iconWWW;
                        Sprite sprite = Sprite.Create(iconWWW.texture, new Rect(0, 0, iconWWW.texture.width, iconWWW.texture.height), new Vector2(0, 0));

                        GameObject crossElem = Instantiate(crossElement, contentList.transform);

                        // Otherwise each new row goes before the earlier ones, at the top of the
                        // layout.
                        if (!verticalInverse)
                        {
                            crossElem.transform.SetAsFirstSibling();
                        }

                        crossElem.transform.Find("Icon").GetComponent<Image>().overrideSprite = sprite;

                        // iOS links by numeric store id, Android by bundle id through the store
                        // scheme, and any other platform opens a web store page.
                        if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            crossElem.GetComponent<CrossElementController>().url = "itms-apps://itunes.apple.com/app/id" + appid[i];
                        }
                        else if (Application.platform == RuntimePlatform.Android)
                        {
                            crossElem.GetComponent<CrossElementController>().url = "market://details?id=" + appBundle[i];
                        }
                        else
                        {
                            crossElem.GetComponent<CrossElementController>().url = "https://play.google.com/store/apps/details?id=" + appBundle[i];
                        }

                        crossElem.GetComponent<CrossElementController>().en_name = appName_en[i];
                        crossElem.GetComponent<CrossElementController>().ru_name = appName_ru[i];
                        crossElem.GetComponent<CrossElementController>().es_name = appName_es[i];
                        crossElem.GetComponent<CrossElementController>().fr_name = appName_fr[i];
                        crossElem.GetComponent<CrossElementController>().cn_name = appName_cn[i];
                        crossElem.GetComponent<CrossElementController>().pt_name = appName_pt[i];
                        crossElem.GetComponent<CrossElementController>().de_name = appName_de[i];

                        // Shifts both offsets by row height plus spacing, pushing the list that
                        // far out; Update then slides it back. An 80-unit row with 10 spacing
                        // moves it 90 units, taking 0.6 s at speed 150.
                        if (verticalInverse)
                        {
                            scrollRect.offsetMax = new Vector2(scrollRect.offsetMax.x, scrollRect.offsetMax.y - crossElem.GetComponent<RectTransform>().sizeDelta.y - contentList.GetComponent<VerticalLayoutGroup>().spacing);
                            scrollRect.offsetMin = new Vector2(scrollRect.offsetMin.x, scrollRect.offsetMin.y - crossElem.GetComponent<RectTransform>().sizeDelta.y - contentList.GetComponent<VerticalLayoutGroup>().spacing);
                        }
                        else
                        {
                            scrollRect.offsetMax = new Vector2(scrollRect.offsetMax.x, scrollRect.offsetMax.y + crossElem.GetComponent<RectTransform>().sizeDelta.y + contentList.GetComponent<VerticalLayoutGroup>().spacing);
                            scrollRect.offsetMin = new Vector2(scrollRect.offsetMin.x, scrollRect.offsetMin.y + crossElem.GetComponent<RectTransform>().sizeDelta.y + contentList.GetComponent<VerticalLayoutGroup>().spacing);
                        }

                        // Activated only after icon, link and names are set.
                        crossElem.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Takes one field from the front of textFromWWW: up to the first | if it precedes the
        /// first newline, else up to the newline (text with none gets one at its end), and removes
        /// the delimiter too. For "A|B\nC" successive calls give "A", "B", "C", then set the
        /// finish flag; calls after that add nothing.
        /// </summary>
        void AddNextPart(List<string> list)
        {
            if (deserializeFinished) return;

            if (!textFromWWW.Contains("\n")) textFromWWW += "\n";
            int separatorIndex = textFromWWW.IndexOf("|");
            int lineEndIndex = textFromWWW.IndexOf("\n");

            if (lineEndIndex > separatorIndex && separatorIndex >= 0)
            {
                list.Add(textFromWWW.Substring(0, separatorIndex));
                textFromWWW = textFromWWW.Remove(0, separatorIndex + 1);
            }
            else
            {
                list.Add(textFromWWW.Substring(0, lineEndIndex));
                textFromWWW = textFromWWW.Remove(0, lineEndIndex + 1);
            }

            // A remainder that is empty, a single newline or a single space ends the data.
            if (textFromWWW == string.Empty || textFromWWW == "\n" || textFromWWW == " ")
            {
                deserializeFinished = true;
            }
        }

        /// <summary>
        /// Removes each # through the end of its line, newline included, so a comment-only line
        /// leaves nothing; a # with no later newline drops the rest. "a|b#x\nc" becomes "a|bc".
        /// </summary>
        string RemoveComments(string str)
        {
            string result = string.Empty;

            // удаляем однострочные комментарии
            while (str != string.Empty)
            {
                int commentStartIndex = str.IndexOf("#");

                if (commentStartIndex >= 0)
                {
                    result += str.Substring(0, commentStartIndex);
                    str = str.Remove(0, commentStartIndex + 1);
                    int commentEndIndex = str.IndexOf("\n");
                    str = commentEndIndex >= 0 ? str.Remove(0, commentEndIndex + 1) : string.Empty;
                }
                else
                {
                    result += str;
                    str = string.Empty;
                }
            }

            return result;
        }
    }
}
