using UnityEngine;

/// <summary>
/// One cell of the battle placement board, laid out by Battle3DState from the "GameBoardPiece2"
/// prefab. BattleGridData and EmbattleOperation set its look: the colour given at Initiate while
/// free, a colour for a cell a warrior stands on, and the colours a dragged warrior's rect shows
/// on the cells under it.
/// </summary>
public class GameBoardPiece : MonoBehaviour
{
    public const string GAME_BOARD_TAG_BATTLE_GRID = "BattleGrid";

    public Color OccupiedColor = Color.gray;
    public Color EnterFreeColor = Color.green;
    public Color EnterOccupiedColor = Color.yellow;
    public Color NotEnoughColor = Color.red;

    private Color normalColor = Color.white;

    /// <summary>
    /// Names and tags the cell ("col,row") and sets its free colour.
    /// </summary>
    public void Initiate(string pieceName, string pieceTag, Color color)
    {
        gameObject.name = pieceName;
        gameObject.tag = pieceTag;
        normalColor = color;
        BackToNormal();
    }

    public void BackToNormal()
    {
        SetColor(normalColor);
    }

    public void PutSoldierOn()
    {
        SetColor(OccupiedColor);
    }

    /// <summary>
    /// Under a dragged warrior's rect: a taken cell is shown apart from a free one, since dropping
    /// there swaps warriors.
    /// </summary>
    public void InputEnter(bool occupied)
    {
        SetColor(occupied ? EnterOccupiedColor : EnterFreeColor);
    }

    /// <summary>
    /// Under a dragged warrior's rect that sticks out of the board.
    /// </summary>
    public void NotEnoughGrid()
    {
        SetColor(NotEnoughColor);
    }

    private void SetColor(Color color)
    {
        Renderer r = GetComponentInChildren<Renderer>();
        if (r != null)
            r.material.color = color;
    }
}
