/*
 * The costumes given as collection rewards. Each value is the reward costume's ID, so the
 * hundreds give the character (AccountManager.Character) and the rest the costume's serial:
 * the ending, figure and ghost collections give 602, 502 and 402, and collection ranks 1 to 4
 * give 302, 202, 102 and 702. AccountManager casts a costume ID to this type to find the
 * collection that must be rewarded before the costume can be worn, and UIConstumeLinkButton
 * shows and equips the costume its value names.
 */

public enum CollectionReward
{
	CollectionSoYoung = 102,	// rank 3
	CollectionSungA = 202,		// rank 2
	CollectionJiHyeon = 302,	// rank 1
	CollectionGhost = 402,
	CollectionFigure = 502,
	CollectionEnding = 602,
	CollectionMinJi = 702,		// rank 4
}
