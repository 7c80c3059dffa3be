/*
 * Builds a two-page grid of level-select buttons on a canvas. Levels numbered up to the saved
 * progress value get their number, a click handler and a star rating from the best-times file.
 * Later levels are shown locked. Start sets the title text, builds page one and hides the page-two
 * arrow. NextSite and LastSide destroy the current buttons, rebuild for the other page and swap
 * which arrow is active. A click loads the scene "Level" plus the button's list index plus
 * first_button. Child indices under the canvas are used as fixed layout positions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelController : MonoBehaviour
{
    public GameObject canvas;
    public GameObject levelContainer;
    public GameObject levelButtonPrefab;
    public float menueDistanceVertical;
    /// <summary>
    /// Buttons per page are quantityHorizontal times quantityVertical; with 4 by 3, page two starts
    /// at level 13.
    /// </summary>
    public int quantityHorizontal;
    public int quantityVertical;
    public int distanceBetweenButtons;

    /// <summary>
    /// Buttons of the current page in creation order, so index plus first_button gives the level
    /// number.
    /// </summary>
    private List<GameObject> levelList;
    private int tempLevelPressed;
    /// <summary>
    /// Level number of the first button on the shown page: 1, or page size plus 1.
    /// </summary>
    private int first_button;
    private Controller controller;
    private int solve_levels;//Number of solved levels
    public Sprite[] star_sprites;//Images of filled/unfilled stars
    private GameObject home_button;//Home button
    
    void Start ()
    {
        //Get the controller and find out the number of solved levels (so that not too many buttons can be pressed)
        controller = GameObject.FindGameObjectWithTag("Controller").GetComponent<Controller>();
        // Buttons whose level number is at most this value are playable.
        solve_levels = System.Convert.ToInt32(controller.GetControllingInformation(Config.CONTROLL_CURRENT_LEVEL_ID));
        home_button = canvas.transform.GetChild(2).gameObject;
        //Set buttons and texts to the correct language
        ConfigLanguage();
        //Create a button list, start button on Index 1 and create the level buttons
        first_button = 1;
        CreateLevelButtons(first_button);
        //Hide the last site button (on the first site)

        canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);

        

    }

    //Set the buttons for the language which the player have selected
    private void ConfigLanguage()
    {
        Text start_text = canvas.transform.GetChild(1).GetChild(0).GetComponent<Text>();
        start_text.text = controller.GetLanguageController().GetWord(Config.WORD_LEVEL_SELECT);
    }
    
    //Create level buttons
    //Input value: number of the first level button on this site
    private void CreateLevelButtons(int start_button_)
    {
        RectTransform containerRectTransform = levelContainer.GetComponent<RectTransform>();
        levelList = new List<GameObject>();

        int level_count = start_button_;
        // One entry per level, read at index level number minus one.
        string[] best_times = HelpMethods.LoadFile(Config.BEST_TIME_FILE);
        //Create buttons on a certain place
        for (int i = 0; i < quantityVertical; i++)
        {
            for (int j = 0; j < quantityHorizontal; j++)
            {
                GameObject tempObject = Instantiate(levelButtonPrefab) as GameObject;
                // tempObject is declared inside the loop, so each listener captures its own
                // button.
                tempObject.GetComponent<Button>().onClick.AddListener(() => { LevelButton(tempObject); });

                RectTransform tempRectTransform = tempObject.GetComponent<RectTransform>();
                GameObject tempObjectText = tempObject.transform.GetChild(0).gameObject;
                tempRectTransform.SetParent(containerRectTransform.transform);
                // For a 100 by 100 button, columns step 125 to the right and rows step 175
                // downward (negative y).
                tempRectTransform.transform.localPosition = new Vector3((j * (tempRectTransform.sizeDelta.x + 25)), (-i * (tempRectTransform.sizeDelta.y + 75)) , 0);
                tempObject.transform.localScale = new Vector3(containerRectTransform.transform.localScale.x, containerRectTransform.transform.localScale.y, 1.6f);

                if (level_count <= solve_levels) //Can the player play this level?
                {
                    //Set level number into the button text
                    tempObjectText.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, tempRectTransform.sizeDelta.x);
                    tempObjectText.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, tempRectTransform.sizeDelta.y);
                    tempObjectText.GetComponent<Text>().text = level_count + "";
                    // Button height minus 50 times the canvas y scale; a 150-high button on scale
                    // 1 gets font size 100.
                    tempObjectText.GetComponent<Text>().fontSize = (int)(tempObject.GetComponent<RectTransform>().sizeDelta.y - 50 * canvas.transform.localScale.y);
                    tempObject.GetComponent<Button>().enabled = true;
                    // Playable buttons use the pressed sprite as their resting look.
                    tempObject.GetComponent<Image>().sprite = tempObject.GetComponent<Button>().spriteState.pressedSprite;

                    //Set stars
                    float best_time = System.Convert.ToSingle(best_times[level_count - 1]);
                    // Times below 0 or above 200 show star_sprites[0]. Otherwise the first
                    // threshold met picks 3, 2 or 1 stars. A time above STAR_ONE_TIME but within
                    // 200 leaves the prefab's own star image.
                    if (best_time < 0 || best_time > 200)
                    {
                        tempObject.transform.GetChild(1).GetComponent<Image>().overrideSprite = star_sprites[0];
                    }
                    else if (best_time <= Config.STAR_THREE_TIME)
                    {
                        tempObject.transform.GetChild(1).GetComponent<Image>().overrideSprite = star_sprites[3];
                    }
                    else if (best_time <= Config.STAR_TWO_TIME)
                    {
                        tempObject.transform.GetChild(1).GetComponent<Image>().overrideSprite = star_sprites[2];
                    }
                    else if (best_time <= Config.STAR_ONE_TIME)
                    {
                        tempObject.transform.GetChild(1).GetComponent<Image>().overrideSprite = star_sprites[1];
                    }
                }
                else
                {
                    // Locked level: no number, the Button component is disabled, and the star
                    // image is hidden.
                    tempObjectText.GetComponent<Text>().text = "";
                    tempObject.GetComponent<Button>().enabled = false;
                    tempObject.GetComponent<Image>().sprite = tempObject.GetComponent<Button>().spriteState.disabledSprite;
                    tempObject.transform.GetChild(1).gameObject.SetActive(false);
                }
                levelList.Add(tempObject);
                level_count++;
            }
        }
    }

    //Load next site
    public void NextSite()
    {
        levelList.Clear();

        GameObject container = canvas.transform.GetChild(1).GetChild(1).gameObject;
        // Destroys one page's worth of children of the panel's second child, from the last index
        // down.
        for (int i = (quantityHorizontal* quantityVertical) - 1; i >= 0; i--)
        {
            Destroy(container.transform.GetChild(i).gameObject);
        }
        //Create the another part
        first_button = (quantityHorizontal * quantityVertical) + 1;
        CreateLevelButtons(first_button);
        // Child 3 is shown only on page two and child 2 only on page one.
        canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(true);

        canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);

   
        }
    //Go back to last site
    public void LastSide()
    {
        levelList.Clear();
        GameObject container = canvas.transform.GetChild(1).GetChild(1).gameObject;

        for(int i=(quantityHorizontal* quantityVertical) - 1; i>=0; i--)
        {
            Destroy(container.transform.GetChild(i).gameObject);
        }

        // Page one begins again at level 1, with the same teardown as NextSite.
        first_button = 1;
        CreateLevelButtons(first_button);

        canvas.transform.GetChild(1).GetChild(3).gameObject.SetActive(false);

        canvas.transform.GetChild(1).GetChild(2).gameObject.SetActive(true);

      
     }
    
   

   
    public void HomeButton()
    {
        SceneManager.LoadScene("Home");
    }

    public void LevelButton(GameObject button)
    {
        Debug.Log(levelList.Count);
        for (int i = 0; i < levelList.Count; i++)
        {
            if (levelList[i] == button)
            {
                // For example, the fifth button on page two of a 12-button grid loads "Level17".
                SceneManager.LoadScene("Level" + (i + first_button));
            }
        }
    }
}
