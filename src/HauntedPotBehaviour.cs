/*
 * A pot of the tree-man puzzle. OnChangeState moves it between Normal, Polluted and Dead and shows
 * the effect object of its state (pollutedEffect while polluted, deadEffect once dead). OnDead,
 * sent when the pot is cleansed (and again by the puzzle once every pot is), makes it Dead, which
 * isDead reports to GhostTreeManPuzzleBehaviour.
 */
using UnityEngine;

public class HauntedPotBehaviour : MonoBehaviour
{
	public enum State
	{
		Normal,
		Polluted,
		Dead,
	}

	public GameObject pollutedEffect;
	public GameObject deadEffect;

	public State state { get; private set; }
	public bool isDead { get { return state == State.Dead; } }

	public void OnChangeState(State state)
	{
		this.state = state;

		if (pollutedEffect != null)
			pollutedEffect.SetActive(state == State.Polluted);
		if (deadEffect != null)
			deadEffect.SetActive(state == State.Dead);
	}

	public void OnDead()
	{
		OnChangeState(State.Dead);
	}
}
