/*
 * Lights the first one, two or three star sprites of a level list row, from the level's earned
 * star count.
 */
using Assets.Scripts.Game.LevelData;
using UnityEngine;

public class UIStarListItem : MonoBehaviour
{
    [SerializeField] private UISprite Star1;
    [SerializeField] private UISprite Star2;
    [SerializeField] private UISprite Star3;

    public void Init(LevelData level)
    {
        // This only activates sprites. Values other than 1 to 3, and the unlit stars, keep the
        // state set in the prefab.
        switch (level.Star)
        {
            case 3:
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(true);
                Star3.gameObject.SetActive(true);
                break;
            case 2:
                Star1.gameObject.SetActive(true);
                Star2.gameObject.SetActive(true);
                break;
            case 1:
                Star1.gameObject.SetActive(true);
                break;
        }
    }
}
