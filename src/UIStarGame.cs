/*
 * Updates the three in-game stars every frame from the current move count. It compares
 * MatchManager.PlayerMove with thresholds derived from the level's allowed moves and star
 * percentages. currentStar remembers the tier shown last, so all stars are cleared once when the
 * count drops into a new tier.
 */
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Game.Manager;
using UnityEngine;

public class UIStarGame : MonoBehaviour
{
    [SerializeField] private UISprite Star1;
    [SerializeField] private UISprite Star2;
    [SerializeField] private UISprite Star3;

    private LevelData _levelData;
    private int currentStar = 3;

    private void Start()
    {
        _levelData = LevelManager.Instance.GetCurrentPlayLevel();
    }

    private void Update()
    {
        // Without a current play level nothing is drawn. _levelData is read only once, in Start.
        if (_levelData == null)
            return;

        // Level types not listed here leave the stars as they are.
        switch (_levelData.LevelType)
        {
            case LevelTargetEnum.Free:
            case LevelTargetEnum.Move:
            case LevelTargetEnum.TimeGame:
            case LevelTargetEnum.TimeStep:
            case LevelTargetEnum.History:
                // Float division keeps fractional thresholds. For example, PlayerMove 20 with
                // Stars 100, 75, 50 gives rank1 20, rank2 15 and rank3 10, so 12 moves show two
                // stars and 20 or more show none.
                var rank3 = _levelData.PlayerMove*_levelData.Stars[2]/100f;
                var rank2 = _levelData.PlayerMove*_levelData.Stars[1]/100f;
                var rank1 = _levelData.PlayerMove*_levelData.Stars[0]/100f;

                // Thresholds are expected to shrink from Stars[2] to Stars[0]; moves below rank3
                // keep all three stars.
                if (MatchManager.Instance.PlayerMove < rank3)
                {
                    currentStar = 3;
                    Star1.gameObject.SetActive(true);
                    Star2.gameObject.SetActive(true);
                    Star3.gameObject.SetActive(true);
                }
                else if (MatchManager.Instance.PlayerMove >= rank3 && MatchManager.Instance.PlayerMove < rank2)
                {
                    if (currentStar != 2)
                    {
                        SetInActive();
                    }
                    currentStar = 2;
                    Star1.gameObject.SetActive(true);
                    Star2.gameObject.SetActive(true);
                    Star3.gameObject.SetActive(false);
                }
                else if (MatchManager.Instance.PlayerMove >= rank2 && MatchManager.Instance.PlayerMove < rank1)
                {
                    if (currentStar != 1)
                    {
                        SetInActive();
                    }
                    currentStar = 1;
                    Star1.gameObject.SetActive(true);
                    Star2.gameObject.SetActive(false);
                    Star3.gameObject.SetActive(false);
                }
                else
                {
                    // Beyond rank1 every star is hidden each frame, and currentStar keeps its last
                    // value.
                    SetInActive();
                }

                break;
        }
    }

    private void SetInActive()
    {
        Star1.gameObject.SetActive(false);
        Star2.gameObject.SetActive(false);
        Star3.gameObject.SetActive(false);
    }
}
