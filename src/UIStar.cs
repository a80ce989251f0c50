/*
 * Shows a level's three star thresholds as move counts and lights the stars already earned. It
 * reads the current play level from LevelManager and assumes such a level exists.
 */
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Game.Manager;
using UnityEngine;

public class UIStar : MonoBehaviour
{
    [SerializeField] private UILabel LabelStar1;
    [SerializeField] private UILabel LabelStar2;
    [SerializeField] private UILabel LabelStar3;
    [SerializeField] private UISprite Star1;
    [SerializeField] private UISprite Star1Bg;
    [SerializeField] private UISprite Star2;
    [SerializeField] private UISprite Star2Bg;
    [SerializeField] private UISprite Star3;
    [SerializeField] private UISprite Star3Bg;

    private void Start()
    {
        var level = LevelManager.Instance.GetCurrentPlayLevel();
        if (level.LevelType != LevelTargetEnum.History)
        {
            // get percent
            var rank3 = level.PlayerMove*level.Stars[2]/100;
            // Each threshold is PlayerMove times a percentage over 100. For example, PlayerMove 20
            // with Stars[2] = 50 gives rank3 = 10. History levels get blank labels instead.
            var rank2 = level.PlayerMove*level.Stars[1]/100;
            var rank1 = level.PlayerMove*level.Stars[0]/100;

            LabelStar1.text = rank1.ToString();
            LabelStar2.text = rank2.ToString();
            LabelStar3.text = rank3.ToString();
        }
        else
        {
            LabelStar1.text = string.Empty;
            LabelStar2.text = string.Empty;
            LabelStar3.text = string.Empty;
        }
        // Star counts 3, 2 and 1 show that many stars and hide their backgrounds. Any other value
        // leaves the prefab's state untouched.
        switch (level.Star)
        {
            case 3:
                Star1.gameObject.SetActive(true);
                Star1Bg.enabled = false;
                Star2.gameObject.SetActive(true);
                Star2Bg.enabled = false;
                Star3.gameObject.SetActive(true);
                Star3Bg.enabled = false;
                break;
            case 2:
                Star1.gameObject.SetActive(true);
                Star1Bg.enabled = false;
                Star2.gameObject.SetActive(true);
                Star2Bg.enabled = false;
                break;
            case 1:
                Star1.gameObject.SetActive(true);
                Star1Bg.enabled = false;
                break;
        }
    }
}
