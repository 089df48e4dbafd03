/*
 * Keeps a current state and a pending state of any type T, so a transition can be requested at one
 * point and applied later. InitFSM sets both to the same value. TransitionState only records the
 * request, and IsMaintainState reports whether it differs from the current state. The request
 * takes effect only when ChangedState copies the pending state into the current one, so callers
 * run any exit or enter logic between those two calls.
 */
using UnityEngine;

//-----------------------------------------------------------------
// 名前	：有限ステートマシンクラス
// @param T : ステートに使いたい enum 型を渡す
//-----------------------------------------------------------------
public class FiniteStateMachine<T> {
	//現在のステート
	public T currState { get; private set; }
	//次のステート
	public T nextState { get; private set; }
	
//-----------------------------------------------------------------
// @Name	: コンストラクタ
//-----------------------------------------------------------------
	public FiniteStateMachine() {
	}

//-----------------------------------------------------------------
// @Name	: FSM 初期化
// @param T initState : 最初のステート
//-----------------------------------------------------------------
	//FSM を初期化
	public void InitFSM(T initState) {
		this.currState = initState;
		this.nextState = initState;
	}

//-----------------------------------------------------------------
// @Name	: ステートをセットする
// @param T nextState : 次のステート
//-----------------------------------------------------------------
	//先の状態遷移
	public void TransitionState(T nextState) {
		this.nextState = nextState;
	}

//-----------------------------------------------------------------
// @Name	: 次のステートが現在のステートと同じか
// @return(bool) : true = 同じステート false = 違うステート
//-----------------------------------------------------------------
	//次の状態が現在の状態と同じか
	public bool IsMaintainState() {
		// Compares text instead of values, so any T works without an equality constraint, and two
		// values whose text matches count as the same state. Before InitFSM, a reference-type T
		// leaves both states null, and calling ToString on null throws.
		return (currState.ToString() == nextState.ToString()) ? true : false;
	}

//-----------------------------------------------------------------
// @Name	: 次のステートに移行する
//-----------------------------------------------------------------
	//状態遷移
	public void ChangedState() {
		this.currState = this.nextState;
	}

}
