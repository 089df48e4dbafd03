/*
 * Holds static menu state for the whole session, such as the open tab, the selected entry per tab
 * (-1 meaning none) and the scroll offset per tab, so the inventory pages can restore them when
 * reopened. The backpack arrays have five slots indexed by tab, the document arrays four.
 */
using UnityEngine;

public static class InventoryCache
{
	public static int invenMainMenuCurrentIndex = 0;

	public static int backPackTabMenuCurrentIndex = 0;

    /// <summary>
    /// Resets the tab indices to 0, the selections to -1 and the positions to zero;
    /// systemTabMenuCurrentIndex is not reset here.
    /// </summary>
    public static void Clear()
    {
        invenMainMenuCurrentIndex = 0;
        backPackTabMenuCurrentIndex = 0;

        documentTabMenuCurrentIndex = 0;

        // New arrays replace the old ones, so each slot count here has to match the one in the
        // field initializers.
        backPackListCurrentIndices = new int[] { -1, -1, -1, -1, -1 };
        backPackListCurrentPositions = new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };

        mailCurrentIndices = new int[] { -1 };
        mailListCurrentPosition = Vector2.zero;

        documentCurrentIndices = new int[] { -1, -1, -1, -1 };
        documentListCurrentPositions = new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };

        mapListCurrentIndices = new int[] { -1, -1, -1, -1, -1 };
    }

    public static int[] backPackListCurrentIndices = new int[] { -1, -1, -1, -1, -1 };

    public static Vector2[] backPackListCurrentPositions = new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };

    public static int[] mailCurrentIndices = new int[] { -1 };

    public static Vector2 mailListCurrentPosition = Vector2.zero;

	public static int documentTabMenuCurrentIndex = 0;

	public static int[] documentCurrentIndices = new int[] { -1, -1, -1, -1 };

    public static Vector2[] documentListCurrentPositions = new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero };

    public static int[] mapListCurrentIndices = new int[] { -1, -1, -1, -1, -1 };

	public static int systemTabMenuCurrentIndex = 0;
}
