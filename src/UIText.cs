/*
 * Shows a short game message ("Check", "CheckMate" or "Pat") on a fading panel. After one second
 * it destroys itself and, for checkmates, ends the game as a win or loss through GameManager.
 */
using Assets.Scripts.Game.Manager;
using Assets.scripts.Constants;
using UnityEngine;

public class UIText : MonoBehaviour
{
    private UIPanel panel;
    [SerializeField] private UILabel text;

    private MessType _type;

    public void Init(MessType type)
    {
        _type = type;
        panel = GetComponent<UIPanel>();
        // Every type schedules OnEndGame after one second. The default case keeps the label's
        // existing text.
        switch (type)
        {
            case MessType.Check:
                text.text = "Check";
                Invoke("OnEndGame", 1f);
                break;
            case MessType.CheckmateWin:
            case MessType.CheckmateLose:
                text.text = "CheckMate";
                Invoke("OnEndGame", 1f);
                break;
            case MessType.Pat:
                text.text = "Pat";
                Invoke("OnEndGame", 1f);
                break;
            default:
                Invoke("OnEndGame", 1f);
                break;
        }
    }

    /// <summary>
    /// panel is assigned in Init, so Init must run before the first Update. The fade is 0.01 per
    /// second, so alpha drops only about 0.01 before removal.
    /// </summary>
    private void Update()
    {
        if (panel.alpha > 0)
            panel.alpha -= 0.01f*Time.deltaTime;
    }

    private void OnEndGame()
    {
        // Destruction is scheduled 0.1 s later, so the GameEnd call below still runs on this
        // object.
        Invoke("OnDestroy", 0.1f);
        switch (_type)
        {
            case MessType.CheckmateLose:
                GameManager.Instance.GameEnd(false);
                break;
            case MessType.CheckmateWin:
                GameManager.Instance.GameEnd(true);
                break;
        }
    }

    private void OnDestroy()
    {
        Destroy(gameObject);
    }
}
