/*
 * Holds animation-event callbacks that hide finished reward and game screens and set flags on
 * Main.comp, plus a helper that puts a named sprite on a button. Awake publishes the instance
 * through comp.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Supersonic;

public class Celeb : MonoBehaviour
{
    private static Celeb m_component = null;

    public static Celeb comp
    {
        get { return m_component; }
    }

    // Use this for initialization
    void Awake()
    {
        m_component = this;
    }

    void Start()
    {
    }

    public void endOfCelebSelectedAnim()
    {
    }

    /// <summary>
    /// Hides every reward banner, including the video reward banners that
    /// ButtonPresses.watchedAdAction switches on.
    /// </summary>
    public void endOfRewardAnim()                                                  
    {
        Main.comp.RewardStars.SetActive(false);
        Main.comp.WatchedVideoAdRewardStars.SetActive(false);
        Main.comp.WatchedVideoAdRewardCoins.SetActive(false);
    }

    /// <summary>
    /// Hides game screens 1 to 5 and 7 and lets the next question start; goes back to issue select
    /// when backToIssueSelectFlag is 3, as the top-menu back button sets it.
    /// </summary>
    public void endOfTakeOffAnim()
    {
        Main.comp.GameScreen1.SetActive(false);
        Main.comp.GameScreen2.SetActive(false);
        Main.comp.GameScreen3.SetActive(false);
        Main.comp.GameScreen4.SetActive(false);
        Main.comp.GameScreen5.SetActive(false);
        Main.comp.GameScreen7.SetActive(false);
        print(name + " turn off");
        Main.comp.nextQuestionFlag = true;

        if (Main.comp.backToIssueSelectFlag == 3)
        {
            Main.comp.BackToSelectIssue();
        }
    }

    /// <summary>
    /// BackButtonTopMenu can remove the fact box only after this runs, since both flags it checks
    /// are set here.
    /// </summary>
    public void endOfFactOnAnim()
    {
        Main.comp.allowTakeOffFact = true;
        Main.comp.TouchBox.SetActive(true);
    }

    public void endOfFactOffAnim()
    {
        Main.comp.FactBox.SetActive(false);
        IssueQuestion.comp.takeOffQuestion();
    }

    public void startGameScreenComponentsAnim()
    {
        Main.comp.GameScreenComponents.SetActive(true);
        Main.comp.MenuBar.SetActive(false);
    }

    public void correctAnswerGame1To5()
    {
        Main.comp.subGameCorrectAnswerGivenFlag = true;
    }

    /// <summary>
    /// Returns false and changes nothing when the sprite is unknown. Otherwise it removes any
    /// RawImage, because a GameObject can hold only one UI Graphic, and adds an Image if needed
    /// before setting the sprite.
    /// </summary>
    public bool TrySetSprite(string spriteName, Button button)
    {
        if (SpriteLibrary.instance.DoesSpriteExist(spriteName))
        {
            RawImage rawImage = button.GetComponent<RawImage>();
            if (rawImage != null)
            {
                UnityEngine.Object.DestroyImmediate(rawImage);
            }
            Image image = button.GetComponent<Image>();
            if (image == null)
            {
                image = button.gameObject.AddComponent<Image>();
            }
            image.sprite = SpriteLibrary.instance.InstantiateSprite(spriteName);
            return true;
        }

        return false;
    }

    public void pausePressed()
    {
        Main.comp.pausePressed = true;
    }
}
