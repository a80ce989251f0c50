/*
 * One entry of the move list. It shows the move text, a sprite for the moving piece and, on odd
 * indexes, a move number. SetCheck and SetCheckMat append "+" or "#" to the move text. GetItem
 * returns the MessageOnBoard so the grid can match rows to moves on take-back.
 */
using System.Globalization;
using Assets.Scripts.Game.MessageHelper;
using Assets.scripts.Constants;
using UnityEngine;

public class UIMessageGame : MonoBehaviour
{
    [SerializeField]
    private UILabel Labelindex;
    [SerializeField]
    private UILabel Labelmove;
    [SerializeField]
    private UISprite SpritePiece;

    private MessageOnBoard _item;
    public void Init(int index, MessageOnBoard item)
    {
        _item = item;
        // Index counts half-moves from 1, so odd indexes start a new move number: index 1 gives
        // "1.", 3 gives "2." and 5 gives "3.". Even indexes leave the label as it is.
        if (index % 2 != 0)
        {
            Labelindex.text = ((index + 1) / 2).ToString(CultureInfo.InvariantCulture) + ".";
        }
        Labelmove.text = item.Move;
        SetSprite(item.Piece);
    }

    public void SetCheck()
    {
        // Appends to whatever text is current, so repeated calls stack the marks.
        Labelmove.text += "+";
    }

    public void SetCheckMat()
    {
        Labelmove.text += "#";
    }

    private void SetSprite(GameTypeEnum piece)
    {
        // A piece not listed below leaves the sprite name empty.
        var spriteName = string.Empty;
        switch (piece)
        {
            case GameTypeEnum.BlackBishop:
                spriteName = "b-bishop";
                break;
            case GameTypeEnum.BlackKing:
                spriteName = "b-king";
                break;
            case GameTypeEnum.BlackKnight:
                spriteName = "b-knight";
                break;
            case GameTypeEnum.BlackPawn:
                spriteName = "b-pawn";
                break;
            case GameTypeEnum.BlackQueen:
                spriteName = "b-queen";
                break;
            case GameTypeEnum.BlackRook:
                spriteName = "b-rook";
                break;
            case GameTypeEnum.WhiteBishop:
                spriteName = "w-bishop";
                break;
            case GameTypeEnum.WhiteKing:
                spriteName = "w-king";
                break;
            case GameTypeEnum.WhiteKnight:
                spriteName = "w-knight";
                break;
            case GameTypeEnum.WhitePawn:
                spriteName = "w-pawn";
                break;
            case GameTypeEnum.WhiteQueen:
                spriteName = "w-queen";
                break;
            case GameTypeEnum.WhiteRook:
                spriteName = "w-rook";
                break;
        }
        SpritePiece.spriteName = spriteName;
    }

    public MessageOnBoard GetItem()
    {
        return _item;
    }
}
