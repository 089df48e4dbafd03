/*
 * Runs a graph of event nodes on a Unity object. Each node's type selects a coroutine named
 * "Coroutine" plus that type, and the branch index the node leaves (0 to 2) picks which of its
 * nextNode ids to follow. A run begins at an entry node (type None) whose handle matches how the
 * trigger fired: OnAwake from Start, OnTrigger from Trigger(), or OnCollision from a poll that
 * runs every 0.1 s over tagged objects inside the trigger volume. A run that ends without a Break
 * flips isTriggered, so entry nodes can branch on that state and act as an on/off switch. isBusy
 * keeps a second run from starting through Trigger, TriggerCollision or the poll, and disabling
 * the object stops every coroutine and resets all run state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using Utils;

/// <summary>
/// A component whose behaviour is defined entirely by the nodes array; all node actions are private
/// coroutines on this class, found by name at run time.
/// </summary>
public class EventTrigger : MonoBehaviour {
  /// <summary>
  /// Flipped at the end of each run that finishes without a Break, cleared in OnDisable, and set
  /// directly by ForcedTriggeredState. Entry nodes take branch 0 while it is false and branch 1
  /// while it is true.
  /// </summary>
  [HideInInspector]
  public bool isTriggered { get; private set; }

  /// <summary>
  /// Set while a run started by Trigger, TriggerCollision or the collision poll is in progress.
  /// Those entry points return early while it is set, and CoroutineTrigger on other triggers polls
  /// it to wait for completion.
  /// </summary>
  [HideInInspector]
  public bool isBusy { get; private set; }

  /// <summary>
  /// The object that started the current collision run; the CollisionObject target type resolves to
  /// it. It is cleared when a run breaks and after a run that switches the trigger off, but kept
  /// after a run that switches it on.
  /// </summary>
  GameObject currCollisionObject = null;
  /// <summary>
  /// Tagged objects currently counted as inside the volume, each at most once. OnTriggerEnter adds,
  /// while OnTriggerExit, the poll and a broken collision run remove.
  /// </summary>
  List<GameObject> collisionObjects = new List<GameObject>();
  /// <summary>
  /// Tag of the object that started a collision run; only OnCollision entry nodes whose
  /// stringParam1 equals it are chosen.
  /// </summary>
  string collisionTag = string.Empty;
  /// <summary>
  /// Either +1 or -1: the side of the trigger's forward axis the colliding object was on when the
  /// run started. Rotation nodes with boolParam set multiply their angles by it, so the turn is
  /// mirrored for an approach from behind. It is reset to 1 whenever a run ends.
  /// </summary>
  float collisionFace = 1.0f;

  /// <summary>
  /// Tags named by enabled OnCollision entry nodes, filled once in Awake; only the keys matter, so
  /// it acts as a set. When it is empty the collision poll is never scheduled and collisions are
  /// ignored.
  /// </summary>
  private Dictionary<string, bool> collidableTags = new Dictionary<string, bool>();

  public bool isOneShotTrigger = false; // 1회성 트리거
  public bool isSaveDisabledOnBusy = false; // 정상 종료되지 않았다면 Save 불가 (Busy이면 불가, 그렇지 않으면 isTriggered가 true이면 불가, 반대는 가능)
  public bool disableOnAwake = false;

  /// <summary>
  /// The graph itself; nodes refer to each other by id strings in nextNode, and each lookup is a
  /// linear scan over this array.
  /// </summary>
  [HideInInspector]
  public EventNode[] nodes = new EventNode[] { };

  /// <summary>
  /// Static, so it applies to every EventTrigger at once. While set, OnTriggerEnter records
  /// nothing, but exits and objects already recorded still count.
  /// </summary>
  static public bool ignoreCollisionEvent = false;

  /// <summary>
  /// Per-run flag. CoroutineTriggerEventCaller sets it before searching for an entry node and
  /// clears it when one matches, and a Break node sets it again; a run that ends with it set leaves
  /// isTriggered unchanged.
  /// </summary>
  private bool isBreaked = false;

  /// <summary>
  /// Builds the collision tag set before OnEnable reads it. Unity calls Awake before OnEnable on an
  /// active object, so the poll is scheduled only if this set is already filled.
  /// </summary>
  void Awake() {
    isTriggered = false;
    isBusy = false;

    for (int i = 0; i < nodes.Length; ++i) {
      // Only enabled entry nodes with a non-empty tag count. ContainsKey guards the Add, because
      // Dictionary.Add throws on a key it already holds.
      if (nodes[i].enabled && nodes[i].nodeType == EventNodeType.None && nodes[i].intParam1 == (int)EventHandleType.OnCollision && !string.IsNullOrEmpty(nodes[i].stringParam1) && !collidableTags.ContainsKey(nodes[i].stringParam1)) {
        collidableTags.Add(nodes[i].stringParam1, false);
      }
    }

    // Deactivating here runs OnDisable at once. Start is called only once the object is active, so
    // an OnAwake run waits until the object is first enabled.
    if (disableOnAwake)
      gameObject.SetActive(false);
  }

  /// <summary>
  /// Starts at most one OnAwake run, since the loop breaks on the first match, and
  /// CoroutineTriggerEventCaller again picks the first matching entry node itself. isBusy is not
  /// set on this path.
  /// </summary>
  void Start() {
    for (int i = 0; i < nodes.Length; ++i) {
      if (nodes[i].enabled && nodes[i].nodeType == EventNodeType.None && nodes[i].intParam1 == (int)EventHandleType.OnAwake) {
        StartCoroutine(CoroutineTriggerEventCaller(EventHandleType.OnAwake));
        break;
      }
    }
  }

  /// <summary>
  /// The collision runs are started from this repeating poll, not from OnTriggerEnter. The first
  /// poll comes 0.1 s after enabling and then every 0.1 s. The method is named by a string, so
  /// renaming InvokeUpdateCollision stops the poll.
  /// </summary>
  void OnEnable() {
    if (collidableTags.Count > 0)
      this.InvokeRepeating("InvokeUpdateCollision", 0.1f, 0.1f);
  }

  /// <summary>
  /// Cancels any run partway through a node and stops the poll, then returns the trigger to idle
  /// and untriggered. The Reset and Disabled actions of CoroutineTrigger and one-shot triggers
  /// depend on this reset.
  /// </summary>
  void OnDisable() {
    StopAllCoroutines();
    CancelInvoke();
    isTriggered = false;
    isBusy = false;
    isBreaked = false;
    currCollisionObject = null;
    collisionObjects.Clear();
    collisionFace = 1.0f;

    // Chains stopped here never reach the isRunning reset at the end of
    // CoroutineTriggerEventCaller, so it is repeated here.
    for (int i = 0; i < nodes.Length; ++i) {
      nodes[i].isRunning = false;
    }
  }

  /// <summary>
  /// Decides when a collision run starts: a switch-on run when the trigger is off and some tracked
  /// object is inside, or a switch-off run when it is on and every tracked object has gone.
  /// Example: the player enters, and the next poll starts a run that takes branch 0 and leaves
  /// isTriggered true. Once the player leaves the list empties, and the following poll starts a run
  /// that takes branch 1.
  /// </summary>
  void InvokeUpdateCollision() {
    // 활성화되지 않았거나, Tag가 등록되지 않은 CollisionObject들은 제거
    if (collisionObjects.Count > 0) {
      // Walks backward so that removing an entry does not skip the one after it. Objects
      // deactivated or retagged while inside stop counting here.
      for (int i = collisionObjects.Count - 1; i >= 0; --i) {
        if (!collisionObjects[i].activeInHierarchy || !collidableTags.ContainsKey(collisionObjects[i].tag))
          collisionObjects.Remove(collisionObjects[i]);
      }
    }

    // Nothing starts while a run is busy, so a change during a run is acted on by a later poll
    // after isBusy clears.
    if (!isBusy && ((!isTriggered && collisionObjects.Count > 0) || (isTriggered && collisionObjects.Count == 0))) {
      // Only a switch-on run records a new collider. A switch-off run keeps the earlier
      // currCollisionObject and collisionTag, so it picks the entry node for the same tag;
      // collisionFace was already reset to 1 when the switch-on run ended.
      if (!isTriggered) {
        // With several objects inside, the one that entered first wins, since the list keeps
        // insertion order.
        currCollisionObject = collisionObjects[0];
        collisionTag = currCollisionObject.tag;
        // Sign of the dot product of the trigger's forward and the direction to the object: +1 in
        // front, -1 behind. Example: forward (0,0,1) and an object offset by (0,0,-2) give a dot
        // of -2 and a face of -1. Mathf.Sign returns 1 for zero, so an object level with the
        // trigger counts as in front.
        collisionFace = Mathf.Sign(Vector3.Dot(transform.forward, currCollisionObject.transform.position - transform.position));
      }

      isBusy = true;
      StartCoroutine(CoroutineTriggerEventCaller(EventHandleType.OnCollision));
    }
  }

  /// <summary>
  /// Only records the object; the poll decides whether a run starts. The tag filter keeps the list
  /// to objects that some entry node responds to.
  /// </summary>
  void OnTriggerEnter(Collider other) {
    if (ignoreCollisionEvent)
      return;

    if (!this.collidableTags.ContainsKey(other.tag))
      return;

    // 이미 들어있는 Collision이면 Ignore
    if (this.collisionObjects.Count > 0) {
      // An object already in the list is not added a second time when enter is raised for it
      // again.
      for (int i = 0; i < this.collisionObjects.Count; ++i) {
        if (this.collisionObjects[i] == other.gameObject)
          return;
      }
    }

    this.collisionObjects.Add(other.gameObject);
  }

  /// <summary>
  /// Not gated by ignoreCollisionEvent, so objects recorded before that flag was set can still
  /// leave. The first exit for an object removes it.
  /// </summary>
  void OnTriggerExit(Collider other) {
    if (!this.collidableTags.ContainsKey(other.tag))
      return;

    for (int i = 0; i < this.collisionObjects.Count; ++i) {
      if (this.collisionObjects[i] == other.gameObject) {
        this.collisionObjects.Remove(other.gameObject);
        break;
      }
    }
  }

  #region public methods

  /// <summary>
  /// Starts a run from the OnTrigger entry node, which flips the trigger when it completes. The
  /// request is dropped while another run is busy, so callers that must not lose it wait on isBusy
  /// first, as CoroutineTrigger does. Load also uses it to bring the state in line with saved data.
  /// </summary>
  public void Trigger() {
    if (isBusy)
      return;

    // Set before the coroutine does anything, because the run only begins on the next frame; a
    // second call in the same frame is therefore rejected.
    isBusy = true;
    StartCoroutine(CoroutineTriggerEventCaller(EventHandleType.OnTrigger));
  }

  /// <summary>
  /// Runs the OnCollision entry node for the tag "Player" without any object in the volume. Tracked
  /// objects are cleared, the CollisionObject target resolves to null, and face-dependent rotations
  /// use +1.
  /// </summary>
  public void TriggerCollision() {
    if (isBusy)
      return;

    isBusy = true;
    currCollisionObject = null;
    collisionObjects.Clear();
    collisionTag = "Player";
    collisionFace = 1.0f;
    StartCoroutine(CoroutineTriggerEventCaller(EventHandleType.OnCollision));
  }
  

  /// <summary>
  /// Marks the trigger as on without running any node and without touching isBusy, so the next run
  /// from an entry node takes branch 1.
  /// </summary>
  public void ForcedTriggeredState() {
    this.isTriggered = true;
  }

  #endregion public methods

  #region private methods

  /// <summary>
  /// Stores the state the trigger is heading toward: while busy, a run is in progress and is
  /// expected to flip isTriggered, so the opposite value is written. Example: off and busy with a
  /// switch-on run saves true; idle and on also saves true.
  /// </summary>
  private void Save(LevelInfoArgs args) {
    bool value = isBusy ? !isTriggered : isTriggered;
    // A single byte, since sizeof(bool) is 1 in C# and BitConverter.GetBytes(bool) yields one
    // byte.
    args.data = new byte[sizeof(bool)]; 
    Buffer.BlockCopy(BitConverter.GetBytes(value), 0, args.data, 0, sizeof(bool));  
    
    args.proceed = true;
  }

  /// <summary>
  /// Restores by running the OnTrigger chain rather than setting the flag, so scene objects end up
  /// as that chain leaves them. Nothing happens while busy, because Trigger returns early.
  /// args.data must hold at least one byte.
  /// </summary>
  private void Load(LevelInfoArgs args) {
    bool value = BitConverter.ToBoolean(args.data, 0);
    if (value != isTriggered)
      Trigger();

    args.proceed = true;
  }

  /// <summary>
  /// One activation: finds the first enabled entry node for the handle (and for collisions, the one
  /// whose tag equals collisionTag), runs its chain to the end, then either flips isTriggered or,
  /// when nothing matched or the chain hit a Break, leaves the state alone. In both cases isBusy is
  /// released afterwards.
  /// </summary>
  IEnumerator CoroutineTriggerEventCaller(EventHandleType handle) {
    // The run begins on the next frame, after the caller has returned.
    yield return null;

    // Assume no entry node matches; a match clears this before its chain can set it again through
    // a Break.
    isBreaked = true;
    for (int i = 0; i < nodes.Length; ++i) {
      if (nodes[i].enabled && nodes[i].nodeType == EventNodeType.None && nodes[i].intParam1 == (int)handle) {
        // 충돌이면
        if (handle == EventHandleType.OnCollision) {
          if (this.collisionTag != nodes[i].stringParam1)
            continue;
        }

        isBreaked = false;
        // Waits for the whole chain, including each node coroutine it runs in turn. Only the first
        // matching entry runs, even when several share the same handle.
        yield return StartCoroutine("CoroutineEventChain", nodes[i]);
        break;
      }
    }
    
    // isRunning 초기화
    for (int i = 0; i < nodes.Length; ++i) {
      // Node chains set isRunning as they go and never clear it, so every node is cleared here
      // once the chain is over.
      nodes[i].isRunning = false;
    }

    // A broken collision run removes the current collider from the tracked list; that object
    // counts again only after a new OnTriggerEnter, so the poll does not restart with it straight
    // away.
    if (isBreaked) {
      // 충돌이면 현재 충돌충돌 객체를 리스트에서 제거
      if (handle == EventHandleType.OnCollision) {
        for (int i = 0; i < this.collisionObjects.Count; ++i) {
          if (this.collisionObjects[i] == currCollisionObject) {
            collisionObjects.Remove(currCollisionObject);
            break;
          }
        }
        currCollisionObject = null;
        collisionFace = 1.0f;
      }

      isBreaked = false;
      isBusy = false;
    }
    else {
      // Evaluated before the flip: a switch-on run keeps the collider for the later switch-off
      // run, and a switch-off run drops it.
      currCollisionObject = isTriggered ? null : currCollisionObject;
      collisionFace = 1.0f;

      isTriggered = !isTriggered;
      isBreaked = false;
      isBusy = false;

      // 1회성 트리거이면 비활성화
      if (isOneShotTrigger) {
        // Deactivation runs OnDisable, which resets the state to untriggered and idle; the object
        // stays inactive until something activates it again.
        gameObject.SetActive(false);
      }
    }

    // Ends everything this component still runs, including chains forked by Async nodes, when the
    // activation finishes.
    StopAllCoroutines();
  }

  /// <summary>
  /// Walks a chain: each enabled node's coroutine runs and is waited on, then data.nextNodeIndex (0
  /// to 2) chooses which nextNode id to follow. A node coroutine that leaves the index untouched,
  /// including one that stops early on a missing target, continues on slot 0. A disabled node is
  /// passed over without running and also follows slot 0. The chain ends on an index outside 0..2,
  /// an empty slot, or an id that no node has.
  /// </summary>
  IEnumerator CoroutineEventChain(EventNode node) {
    StringBuilder methodName = new StringBuilder();
    // A single EventNodeData object is shared by every step, and each node coroutine writes its
    // branch choice into it.
    EventNodeData data = new EventNodeData();
    data.node = node;
    data.nextNodeIndex = 0;
    
    bool continued = true;
    while (continued) {
      if (data.node.enabled) {
        if (GameManager.instance != null) {
          // Checked before every enabled node: a dead player calls DieSuddenly and stops the
          // chain.
          if (GameManager.instance.player.isDead) {
            GameManager.instance.player.DieSuddenly();
            break;
          }
        }
        
        methodName.Length = 0;
        // Dispatch by name: a node of type None runs CoroutineNone, a node of type Delay runs
        // CoroutineDelay, and so on. Each node type therefore needs a coroutine in this class
        // named Coroutine plus its enum name.
        methodName.AppendFormat("Coroutine{0}", data.node.nodeType.ToString());
        data.node.isRunning = true;
        yield return StartCoroutine(methodName.ToString(), data);
      }

      // -1 from an End node stops quietly; -2 from a Break node also marks the run as broken so
      // isTriggered is not flipped. Any other value outside 0..2 also stops the chain.
      if (data.nextNodeIndex < 0 || data.nextNodeIndex > 2) {
        isBreaked |= (data.nextNodeIndex == -2);
        break;
      }

      continued = false;
      // An empty slot ends the chain; with duplicate ids the first node in the array wins.
      // Example: result 1 with nextNode[1] equal to some node's id moves to that node with the
      // index reset to 0.
      if (!string.IsNullOrEmpty(data.node.nextNode[data.nextNodeIndex])) {
        for (int i = 0; i < nodes.Length; ++i) {
          if (data.node.nextNode[data.nextNodeIndex] == nodes[i].id) {
            data.node = nodes[i];
            data.nextNodeIndex = 0;
            continued = true;
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Nodes of type None carry no action. Entry nodes branch on isTriggered (slot 0 while off, slot
  /// 1 while on), OnAwake always takes slot 0, End and Break stop the chain, and Async forks a
  /// second chain.
  /// </summary>
  IEnumerator CoroutineNone(EventNodeData data) {
    yield return null;

    switch ((EventHandleType)data.node.intParam1) {
    case EventHandleType.OnTrigger :
        data.nextNodeIndex = isTriggered ? 1 : 0;
        break;
    case EventHandleType.OnCollision :
        data.nextNodeIndex = isTriggered ? 1 : 0;
        break;
    case EventHandleType.OnAwake :
      data.nextNodeIndex = 0;
        break;
    case EventHandleType.End :
      data.nextNodeIndex = -1;
        break;
    case EventHandleType.Break :
      data.nextNodeIndex = -2;
        break;
    case EventHandleType.Async :
      // Async starts the node named in slot 1 as an independent chain without waiting for it,
      // while this chain carries on through slot 0. The fork is stopped by the StopAllCoroutines
      // at the end of the activation.
      for (int i = 0; i < nodes.Length; ++i) {
        if (data.node.nextNode[1] == nodes[i].id) {
          if (nodes[i].enabled)
            StartCoroutine("CoroutineEventChain", nodes[i]);
          break;
        }
      }
      data.nextNodeIndex = 0;
        break; 
    }
  }

  /// <summary>
  /// Changes the target's own active flag: Toggle inverts activeSelf, while Active and Disabled set
  /// it. A missing target logs an error.
  /// </summary>
  IEnumerator CoroutineActivate(EventNodeData data) {
    yield return null;

    GameObject target = GetTargetObject(this, data.node);
    if (target == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    switch ((EventActiveType)data.node.intParam1) {
    case EventActiveType.Toggle :
        {
            bool value = !target.activeSelf;
            target.SetActive(value);
            target.SetActive(value);
        }
        break;
    case EventActiveType.Active :
        target.SetActive(true);
        target.SetActive(true);
        break;
    case EventActiveType.Disabled :
        target.SetActive(false);
        target.SetActive(false);
        break;
    }
  }

  /// <summary>
  /// Unity's delayed Destroy returns at once, so the chain continues while the target lives on for
  /// floatParam more seconds.
  /// </summary>
  IEnumerator CoroutineDestroy(EventNodeData data) {
    yield return null;

    GameObject target = GetTargetObject(this, data.node);
    if (target == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    Destroy(target, data.node.floatParam);
  }

  /// <summary>
  /// Drives other EventTriggers: those on the target only, or with boolParam those on the target
  /// and all its children, including inactive ones. An intParam2 above 0 makes this node wait for
  /// each driven trigger to finish before moving to the next.
  /// </summary>
  IEnumerator CoroutineTrigger(EventNodeData data) {
    yield return null;

    GameObject target = GetTargetObject(this, data.node);
    if (target == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    EventTrigger[] triggers = data.node.boolParam ? target.GetComponentsInChildren<EventTrigger>(true) : target.GetComponents<EventTrigger>();
    if (triggers == null)
      yield break;

    bool waitComplete = data.node.intParam2 > 0 ? true : false;
    for (int i = 0; i < triggers.Length; ++i) {
      switch ((EventTriggerType)data.node.intParam1) {
      // Inactive triggers are skipped. A busy one is skipped too, unless waiting is on; in that
      // case this node waits until it is idle and then triggers it.
      case EventTriggerType.Toggle :
          if (!triggers[i].gameObject.activeInHierarchy)
            continue;

          if (triggers[i].isBusy && !waitComplete)
            continue;

          while (triggers[i].isBusy)
            yield return null;

          triggers[i].Trigger();

          if (waitComplete) {
            while (triggers[i].isBusy)
              yield return null;
          }
          break;
      case EventTriggerType.TurnOn :
          if (!triggers[i].gameObject.activeInHierarchy)
            continue;

          // Skipped when the trigger will end up on anyway: idle and on, or busy while off, since
          // that run will switch it on. Example: idle with isTriggered false passes and is
          // triggered once.
          if ((!triggers[i].isBusy && triggers[i].isTriggered) || (triggers[i].isBusy && !triggers[i].isTriggered))
            continue;

          if (triggers[i].isBusy && !waitComplete)
            continue;

          while (triggers[i].isBusy)
            yield return null;

          triggers[i].Trigger();

          if (waitComplete) {
            while (triggers[i].isBusy)
              yield return null;
          }
          break;
      case EventTriggerType.TurnOff :
          if (!triggers[i].gameObject.activeInHierarchy)
            continue;

          // Mirror of TurnOn: skipped when idle and off, or busy while on, since that run will
          // switch it off.
          if ((!triggers[i].isBusy && !triggers[i].isTriggered) || (triggers[i].isBusy && triggers[i].isTriggered))
            continue;

          if (triggers[i].isBusy && !waitComplete)
            continue;

          while (triggers[i].isBusy)
            yield return null;

          triggers[i].Trigger();

          if (waitComplete) {
            while (triggers[i].isBusy)
              yield return null;
          }
        break;
      case EventTriggerType.Active :
          // These change the trigger's GameObject active state; Disabled therefore resets the
          // trigger through OnDisable.
          triggers[i].gameObject.SetActive(true);
        break;
      case EventTriggerType.Disabled :
          triggers[i].gameObject.SetActive(false);
        break;
      case EventTriggerType.Reset :
        // A disable followed by an enable: OnDisable clears state and stops runs, and OnEnable
        // restarts the collision poll. Start is not called again, so no OnAwake run follows.
        if (triggers[i].gameObject.activeInHierarchy) {
          triggers[i].gameObject.SetActive(false);
          triggers[i].gameObject.SetActive(true);
        }
        break;
      }
    }
  }

  /// <summary>
  /// Moves the target's position or rotation, or sets its local scale, toward an end value over
  /// floatParam seconds and then snaps to that value. Each step adds deltaTime before comparing, so
  /// with floatParam 0 or less the target jumps on the first frame. Example: floatParam 2 and an
  /// elapsed time of 0.5 give a lerp factor of 0.25. End values are computed once, so later
  /// movement of the player or camera is not followed.
  /// </summary>
  IEnumerator CoroutineTransform(EventNodeData data) {
    yield return null;

    GameObject target = GetTargetObject(this, data.node);
    if (target == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    float time = 0.0f;
    switch ((EventTransformType)data.node.intParam1) {
    case EventTransformType.Position :
        {
            Vector3 fromPos = Vector3.zero;
            Vector3 endPos = Vector3.zero;
            // intParam2 picks the frame: Local and World Coordinate give absolute values, and
            // their Delta variants add vector3Param to the start. Example: LocalDeltaCoordinate
            // from (1,0,0) with vector3Param (0,2,0) ends at (1,2,0).
            switch ((EventCoordinateType)data.node.intParam2) {
            case EventCoordinateType.LocalDeltaCoordinate :
            case EventCoordinateType.LocalCoordinate :
                fromPos = target.transform.localPosition;
                endPos = (data.node.intParam2 == (int)EventCoordinateType.LocalDeltaCoordinate ? fromPos : Vector3.zero) + data.node.vector3Param;
            
                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.localPosition = Vector3.Lerp(fromPos, endPos, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.localPosition = endPos;
                break;
            case EventCoordinateType.WorldDeltaCoordinate :
            case EventCoordinateType.WorldCoordinate :
                fromPos = target.transform.position;
                endPos = (data.node.intParam2 == (int)EventCoordinateType.WorldDeltaCoordinate ? fromPos : Vector3.zero) + data.node.vector3Param;
            
                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.position = Vector3.Lerp(fromPos, endPos, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.position = endPos;
                break;
            case EventCoordinateType.TriggerDeltaCoordinate :
                fromPos = target.transform.position;
                // vector3Param is an offset along this trigger's own axes, added to the trigger's
                // world position; the target's own position only sets where the move starts.
                endPos = transform.position + transform.TransformDirection(data.node.vector3Param); 
            
                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.position = Vector3.Lerp(fromPos, endPos, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.position = endPos;
                break;
            case EventCoordinateType.PlayerCoordinate :
                fromPos = target.transform.position;
                // An offset along the player's axes, measured when this node starts.
                endPos = GameManager.instance.player.transform.position + GameManager.instance.player.transform.TransformDirection(data.node.vector3Param);

                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.position = Vector3.Lerp(fromPos, endPos, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.position = endPos;
                break;
            case EventCoordinateType.CameraCoordinate :
            // Both camera cases use the camera's full orientation for the offset; without a
            // current camera the move is skipped.
            case EventCoordinateType.CameraCoordinateY :
                if (GameManager.currentCamera == null)
                    break;

                fromPos = target.transform.position;
                endPos = GameManager.currentCamera.transform.position + GameManager.currentCamera.transform.TransformDirection(data.node.vector3Param);

                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.position = Vector3.Lerp(fromPos, endPos, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.position = endPos;
                break;
            }
        }
        break;
    case EventTransformType.Rotation :
        {
            Quaternion rotFrom = Quaternion.identity;    
            Quaternion rotEnd = Quaternion.identity;
            switch ((EventCoordinateType)data.node.intParam2) {
            case EventCoordinateType.LocalDeltaCoordinate :
            case EventCoordinateType.LocalCoordinate :
                rotFrom = target.transform.localRotation;
                // The Delta variant multiplies the extra rotation onto the current one, and the
                // absolute variant uses it as is. With boolParam set, the angles are first
                // multiplied by collisionFace. Example: vector3Param (0,90,0) and a face of -1
                // give Euler(0,-90,0).
                rotEnd = (data.node.intParam2 == (int)EventCoordinateType.LocalDeltaCoordinate ? Quaternion.Euler(!data.node.boolParam ? data.node.vector3Param : (data.node.vector3Param * collisionFace)) * rotFrom : Quaternion.Euler(!data.node.boolParam ? data.node.vector3Param : (data.node.vector3Param * collisionFace)));

                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.localRotation = Quaternion.Lerp(rotFrom, rotEnd, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.localRotation = rotEnd;
                break;
            case EventCoordinateType.WorldDeltaCoordinate :
            case EventCoordinateType.WorldCoordinate :
                rotFrom = target.transform.rotation;
                rotEnd =(data.node.intParam2 == (int)EventCoordinateType.WorldDeltaCoordinate ? Quaternion.Euler(!data.node.boolParam ? data.node.vector3Param : (data.node.vector3Param * collisionFace)) * rotFrom : Quaternion.Euler(!data.node.boolParam ? data.node.vector3Param : (data.node.vector3Param * collisionFace)));

                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.rotation = Quaternion.Lerp(rotFrom, rotEnd, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.rotation = rotEnd;
                break;
            case EventCoordinateType.TriggerDeltaCoordinate :
                rotFrom = target.transform.rotation;
                // Adds the angles to the trigger's Euler angles component by component, so the end
                // orientation is relative to the trigger rather than the target.
                rotEnd = Quaternion.Euler(transform.eulerAngles.x + (!data.node.boolParam ? data.node.vector3Param.x : (data.node.vector3Param.x * collisionFace)), transform.eulerAngles.y + (!data.node.boolParam ? data.node.vector3Param.y : (data.node.vector3Param.y * collisionFace)), transform.eulerAngles.z + (!data.node.boolParam ? data.node.vector3Param.z : (data.node.vector3Param.z * collisionFace)));

                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.rotation = Quaternion.Lerp(rotFrom, rotEnd, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.rotation = rotEnd;
                break;
            case EventCoordinateType.PlayerCoordinate :
                rotFrom = target.transform.rotation;
                // The player's rotation followed by vector3Param applied in the player's local
                // frame.
                rotEnd = GameManager.instance.player.transform.rotation * Quaternion.Euler(data.node.vector3Param);

                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.rotation = Quaternion.Lerp(rotFrom, rotEnd, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.rotation = rotEnd;
                break;
            case EventCoordinateType.CameraCoordinate :
                if (GameManager.currentCamera == null)
                    break;
                
                rotFrom = target.transform.rotation;
                rotEnd = GameManager.currentCamera.transform.rotation * Quaternion.Euler(data.node.vector3Param);

                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.rotation = Quaternion.Lerp(rotFrom, rotEnd, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.rotation = rotEnd;
                break;
            case EventCoordinateType.CameraCoordinateY :
                if (GameManager.currentCamera == null)
                    break;
                
                rotFrom = target.transform.rotation;
                // Only yaw follows the camera; pitch and roll are vector3Param.x and z taken as
                // absolute angles.
                rotEnd = Quaternion.Euler(data.node.vector3Param.x, GameManager.currentCamera.transform.eulerAngles.y + data.node.vector3Param.y, data.node.vector3Param.z);

                while ((time += Time.deltaTime) < data.node.floatParam) {
                    target.transform.rotation = Quaternion.Lerp(rotFrom, rotEnd, time / data.node.floatParam);
                    yield return null;
                }
                target.transform.rotation = rotEnd;
                break;
            }
        }
        break;
    case EventTransformType.Scale :
        {
            Vector3 scaleFrom = target.transform.localScale;
            // Scale takes no frame choice: vector3Param is the absolute local scale.
            Vector3 scaleEnd = data.node.vector3Param;
            
            while ((time += Time.deltaTime) < data.node.floatParam) {
                target.transform.localScale = Vector3.Lerp(scaleFrom, scaleEnd, time / data.node.floatParam);
                yield return null;
            }
            target.transform.localScale = scaleEnd;
        }
        break;
    }
  }
    
  /// <summary>
  /// Calls the method named stringParam1 on components of an active target, passing the node's
  /// parameters packed into an EventTriggerMessage with this trigger as sender. It does not wait
  /// for an answer, and with the default SendMessage option Unity logs an error when no component
  /// has the method.
  /// </summary>
  IEnumerator CoroutineSendMessage(EventNodeData data) {
    yield return null;

    GameObject target = GetTargetObject(this, data.node);
    if (target == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    if (!target.activeInHierarchy)
        yield break;
    
    EventTriggerMessage message = new EventTriggerMessage();
    message.trigger = this;
    message.strParam = data.node.stringParam2;
    message.intParam = data.node.intParam1;
    message.floatParam = data.node.floatParam;
    message.boolParam = data.node.boolParam;
    message.vector3Param = data.node.vector3Param;
    
    target.SendMessage(data.node.stringParam1, message);
  }
    
  /// <summary>
  /// Plays or stops audio through Global.soundManager. The two string parameters are passed through
  /// unchanged, and Stop uses only stringParam2.
  /// </summary>
  IEnumerator CoroutineSound(EventNodeData data) {
    yield return null;

    switch ((EventSoundType)data.node.intParam1) {
    case EventSoundType.TwoD :
        Global.soundManager.PlayAudioBypass(data.node.stringParam1, data.node.stringParam2);
        break;
    case EventSoundType.ThreeD_TargetObj :
        {
            GameObject target = GetTargetObject(this, data.node);
            // Unlike the other actions, a missing target falls back to this trigger's object
            // instead of logging an error.
            if (target == null) {
                target = gameObject;
            }
            
            // With boolParam the sound gets the object itself; otherwise it gets only the object's
            // position at this moment.
            if (data.node.boolParam)
              Global.soundManager.PlayAudioSFX(data.node.stringParam1, data.node.stringParam2, target);
            else
              Global.soundManager.PlayAudioSFX(data.node.stringParam1, data.node.stringParam2, target.transform.position);
        }
        break;
    case EventSoundType.ThreeD_Position :
        {
            Vector3 pos = Vector3.zero;
            // LocalDelta and TriggerDelta both treat vector3Param as an offset along the trigger's
            // axes; LocalCoordinate first subtracts the trigger's localPosition. Other coordinate
            // types play at the world origin.
            switch ((EventCoordinateType)data.node.intParam2) {
            case EventCoordinateType.LocalDeltaCoordinate :
            case EventCoordinateType.TriggerDeltaCoordinate :
              pos = transform.position + transform.TransformDirection(data.node.vector3Param);
              break;
            case EventCoordinateType.LocalCoordinate :
              pos = transform.position + transform.TransformDirection(data.node.vector3Param - transform.localPosition);
              break;
            case EventCoordinateType.WorldDeltaCoordinate :
              pos = transform.position + data.node.vector3Param;
              break;
            case EventCoordinateType.WorldCoordinate :
              pos = data.node.vector3Param;
              break;
            }

            Global.soundManager.PlayAudioSFX(data.node.stringParam1, data.node.stringParam2, pos);
        }
        break;
    case EventSoundType.Music :
        {
            Global.soundManager.PlayMusic(data.node.stringParam1, data.node.stringParam2);
        }
        break;
    case EventSoundType.Stop :
        {
            Global.soundManager.Stop(data.node.stringParam2, data.node.boolParam);
        }
        break;
    case EventSoundType.StopMusic :
        Global.soundManager.StopMusic(data.node.boolParam);
        break;
    }
  }

  /// <summary>
  /// A yes/no test: leaving nextNodeIndex at 0 means the test passed, and setting it to 1 means it
  /// failed. A query node's slot 0 is therefore its true branch and slot 1 its false branch.
  /// </summary>
  IEnumerator CoroutineQuery(EventNodeData data) {
    yield return null;

    GameObject target = null;
    switch ((EventQueryType)data.node.intParam1) {
    // Only the types listed here skip the target lookup; every other type needs a target and,
    // without one, logs an error and continues on slot 0.
    case EventQueryType.IsMainCameraView:
    case EventQueryType.IsSaveEnable:
    case EventQueryType.HasItemQuantity:
    case EventQueryType.IsDifficultyOverThen:
    case EventQueryType.HasThisMagicPen:
    case EventQueryType.IsBreathless:
    case EventQueryType.IsObserverCameraView:
    case EventQueryType.IsSubScenario:
    case EventQueryType.IsEnabledSubScenario:
    case EventQueryType.HasItem:
        break;
    default:
        target = GetTargetObject(this, data.node);
        if (target == null) {
            WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
            yield break;
        }
        break;
    }

    switch ((EventQueryType)data.node.intParam1) {
    // Asks a receiver for a verdict. stringParam2 is sent as text and as a number; intParam is
    // that float truncated and boolParam is intParam above 0, so 2.5 gives 2 and true while 0.5
    // gives 0 and false. The chain waits while result is -1, then passes on 0 and fails on any
    // other value.
    case EventQueryType.SendMessage :
        if (target.activeInHierarchy) {
            EventTriggerMessage message = new EventTriggerMessage();
            message.trigger = this;
            message.strParam = data.node.stringParam2;
            message.floatParam = GameHelper.ToFloat(data.node.stringParam2);
            message.intParam = (int)message.floatParam;
            message.boolParam = message.intParam > 0 ? true : false;
            target.SendMessage(data.node.stringParam1, message, SendMessageOptions.DontRequireReceiver);

            while (message.result == -1)
              yield return null;

            if (message.result != 0)
              data.nextNodeIndex = 1;
        }
        break;
    // Tests only the target's own active flag, whatever its parents are.
    case EventQueryType.IsObjectActived:
      if (!target.activeSelf)
        data.nextNodeIndex = 1;
      break;
    case EventQueryType.IsObjectDisabled:
      if (target.activeSelf)
        data.nextNodeIndex = 1;
      break;
    case EventQueryType.IsLightTurnOn:
        {
            // Passes when a light controller on the target or its children is on, or, with
            // boolParam, when the player's lighter is on.
            LightControllerBehaviour lightController = target.GetComponentInChildren<LightControllerBehaviour>();
            if (lightController != null && lightController.isTurnOn) {
                data.nextNodeIndex = 0;
            }
            else if (data.node.boolParam && GameManager.instance.player.lighter.isOn) {
                data.nextNodeIndex = 0;
            }
            else {
                data.nextNodeIndex = 1;
            }
        }
        break;
    case EventQueryType.HasItem:
     {
       bool hasItem = Global.playerInfo.HasItem(data.node.intParam2);
       if (!hasItem)
         data.nextNodeIndex = 1;
     }
     break;
    case EventQueryType.IsObjectInsideScreen:
    {
        if (GameManager.instance == null) {
            data.nextNodeIndex = 1;
            break;
        }

        Camera cam = null;
        // The main camera takes priority over the point camera; with neither enabled the query
        // fails.
        if (GameManager.instance.mainCamera != null && GameManager.instance.mainCamera.camera.enabled) {
            cam = GameManager.instance.mainCamera.camera;
        }
        else if (GameManager.instance.pointCamera != null && GameManager.instance.pointCamera.camera.enabled) {
            cam = GameManager.instance.pointCamera.camera;
        }

        if (cam == null) {
            data.nextNodeIndex = 1;
            break;
        }
        
        Vector3 screenPos = cam.WorldToScreenPoint(target.transform.position);
        // Passes only when the target's screen point lies in the central half of the screen on
        // both axes. Example: at 1920x1080, x must fall within 480..1440 and y within 270..810.
        if (screenPos.x < Screen.width * 0.25f || screenPos.x > Screen.width * 0.75f ||
            screenPos.y < Screen.height * 0.25f || screenPos.y > Screen.height * 0.75f) {
            data.nextNodeIndex = 1;
            break;
        }
    }
    break;
    case EventQueryType.IsBindedObject :
        {
          if (GameManager.instance == null || GameManager.instance.player == null || GameManager.instance.player.bindedObject == null ||
              GameManager.instance.player.bindedObject != target) {
            data.nextNodeIndex = 1;
            break;
          }
        }
        break;
    case EventQueryType.IsLighterTurnOn :
        {
          if (GameManager.instance == null || GameManager.instance.player == null || !GameManager.instance.player.lighter.isOn) {
            data.nextNodeIndex = 1;
            break;
          }
        }
        break;
    case EventQueryType.Distance :
        {
            // Fails when the target is inactive or on another floor. Otherwise it compares squared
            // distances to avoid a square root, and boolParam ignores height. Example: offset
            // (3,0,4) with floatParam 5 gives 25, which is not above 25, so it passes.
            if (!target.activeInHierarchy || GameHelper.GetCurrentFloor(target.transform.position) != GameHelper.GetCurrentFloor(transform.position)) {
                data.nextNodeIndex = 1;
                break;
            }

            Vector3 deltaPos = target.transform.position - transform.position;
            if (data.node.boolParam) {
                deltaPos.y = 0.0f;
            }

            float value = deltaPos.sqrMagnitude;
            if (value > data.node.floatParam * data.node.floatParam) {
                data.nextNodeIndex = 1;
                break;
            }
        }
        break;
    case EventQueryType.Position :
        {
          // Passes when the target's local position lies within floatParam of vector3Param.
          float value = (target.transform.localPosition - data.node.vector3Param).sqrMagnitude;
          if (value > data.node.floatParam * data.node.floatParam)
            data.nextNodeIndex = 1;
        }
        break;
    case EventQueryType.Rotation :
        {
          // Passes when the local rotation is within floatParam degrees of Euler(vector3Param).
          float value = Quaternion.Angle(target.transform.localRotation, Quaternion.Euler(data.node.vector3Param));
          if (value > data.node.floatParam)
            data.nextNodeIndex = 1;
        }
        break;
    case EventQueryType.IsMainCameraView :
        {
          if (!GameManager.instance.mainCamera.camera.enabled)
            data.nextNodeIndex = 1;
        }
        break;
    case EventQueryType.IsSaveEnable :
        {
          if (!GameManager.instance.isSaveEnable)
            data.nextNodeIndex = 1;
        }
        break;
    case EventQueryType.TriggerState:
      { 
        EventTrigger trigger = target.GetComponent<EventTrigger>();
        // A target with no EventTrigger passes; otherwise it passes when that trigger's
        // isTriggered equals boolParam.
        if (trigger != null && trigger.isTriggered != data.node.boolParam)
          data.nextNodeIndex = 1;
      }
      break;
    case EventQueryType.IsFriendlyBiggerThen :
        {
          // targetObjectType only picks a friendly point slot. The query passes when that value is
          // strictly above floatParam, so 50 against 50 fails, and any other target type passes.
          PlayerInfo.FriendlyPoint friendly = PlayerInfo.FriendlyPoint.None;
          switch (data.node.targetObjectType) {
          case EventTargetObjectType.SungA     : friendly = PlayerInfo.FriendlyPoint.SungA; break;
          case EventTargetObjectType.JiHyeon   : friendly = PlayerInfo.FriendlyPoint.JiHyeon; break;
          case EventTargetObjectType.SoYoung   : friendly = PlayerInfo.FriendlyPoint.SoYoung; break;
          case EventTargetObjectType.MinJi     : friendly = PlayerInfo.FriendlyPoint.MinJi; break;
          }

          if (friendly != PlayerInfo.FriendlyPoint.None && Global.playerInfo.friendlyPoint[(int)friendly] <= data.node.floatParam) {
            data.nextNodeIndex = 1;
          }
         }
        break;
    case EventQueryType.HasDocument:
        {
          if (!Global.playerInfo.HasDocument(data.node.intParam2)) {
            data.nextNodeIndex = 1;
          }
        }
        break;
    case EventQueryType.HasItemQuantity :
        {
            int itemQuantity = Global.playerInfo.GetItemQuantity(data.node.intParam2);
            // floatParam is truncated to a whole count; the query passes when the quantity is at
            // least that.
            if (itemQuantity < (int)data.node.floatParam) {
                data.nextNodeIndex = 1;
            }
        }
        break;
    case EventQueryType.IsDifficultyOverThen:
        {
            // Passes when the current difficulty's enum value is at least intParam2.
            if (data.node.intParam2 > (int)Global.playerInfo.difficulty) {
                data.nextNodeIndex = 1;
            }
        }
        break;
    case EventQueryType.IsReplay:
        {
            if (Singleton<ReplayChecker>.Instance.CheckReplay()) {
                data.nextNodeIndex = 0;
            }
            else {
                data.nextNodeIndex = 1;
            }
        }
        break;
    case EventQueryType.HasThisMagicPen:
        {
            // Below VeryHard the query fails at once. Otherwise the key is this trigger's full
            // hierarchy path, for example "/Root/Room/Pen", hashed with Animator.StringToHash,
            // which is the same key CoroutineItem stores; it passes when that key is present.
            if (Global.playerInfo != null && Global.playerInfo.difficulty < LevelofDifficulty.VeryHard) {
                data.nextNodeIndex = 1;
                break;
            }

            var itemName = String.Empty;
            var parent   = gameObject.transform;
            do
            {
                itemName = "/" + parent.name + itemName;
                parent = parent.parent;
            }
            while (parent != null);
            var hash = Animator.StringToHash(itemName);
            if (Global.playerInfo != null && !Global.playerInfo.magicPens.ContainsKey(hash)) {
                data.nextNodeIndex = 1;
            }
        }
        break;
    case EventQueryType.IsDoorOpened :
        {
            if (!target.activeInHierarchy) {
                data.nextNodeIndex = 1;
                break;
        }

        // Fails when the target is inactive, has no DoorBehaviour, or its door is not open.
        DoorBehaviour door = target.GetComponent<DoorBehaviour>();
        if (door == null) {
          data.nextNodeIndex = 1;
          break;
        }

        if (!door.isOpened)
          data.nextNodeIndex = 1;
      }
      break;
    case EventQueryType.IsBreathless :
        {
            if (Global.playerInfo.breathless != data.node.boolParam) {
                data.nextNodeIndex = 1;
            }
        }
        break;
    case EventQueryType.IsObserverCameraView :
        {
          // Passes only when the point camera is enabled, in Observer view, and its observer depth
          // is non-zero.
          if (!GameManager.instance.pointCamera.camera.enabled || GameManager.instance.pointCamera.viewType != PointCameraBehaviour.ViewType.Observer || GameManager.instance.pointCamera.GetObserverDepth() == 0)
            data.nextNodeIndex = 1;
        }
        break;
    case EventQueryType.CompareFloor :
        {
            if (!target.activeInHierarchy) {
                data.nextNodeIndex = 1;
                break;
            }

            int floorIndex = GameHelper.GetCurrentFloor(target.transform.position);
            // Compares the floor index that GameHelper.GetCurrentFloor gives for the target with
            // intParam2.
            if (floorIndex != data.node.intParam2)
                data.nextNodeIndex = 1;
        }
        break;
    case EventQueryType.IsSubScenario :
        {
          if (!Global.playerInfo.isSubScenario)
            data.nextNodeIndex = 1;
        }
        break;
    case EventQueryType.IsEnabledSubScenario :
        {
            if (!Singleton<AccountManager>.Instance.CollectionEnding.IsEnabledSubScenario())
                data.nextNodeIndex = 1;
        }
        break;
    }
  }
  
  /// <summary>
  /// Sets enabled to boolParam on every Collider directly on the target, but not on its children.
  /// </summary>
  IEnumerator CoroutineCollider(EventNodeData data) {
    yield return null;
    GameObject target = GetTargetObject(this, data.node);
    if (target == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    Collider[] colliders = target.GetComponents<Collider>();
    if (colliders != null) {
      for (int i = 0; i < colliders.Length; ++i) {
        colliders[i].enabled = data.node.boolParam;
      }
    }
  }

  /// <summary>
  /// Character commands selected by intParam1; Move can hold the chain until arrival, while the
  /// rest return at once.
  /// </summary>
  IEnumerator CoroutineCharacterControl(EventNodeData data) {
    yield return null;

    GameObject target = GetTargetObject(this, data.node);
    if (target == null) {
        WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
        yield break;
    }
      
    switch ((EventCharControlType)data.node.intParam1) {
    // Deactivating and reactivating reruns the target's OnDisable and OnEnable before it is placed
    // at vector3Param with a yaw of floatParam degrees.
    case EventCharControlType.Spawn : // 캐릭터 Respawn
        target.SetActive(false);
        target.SetActive(true);
        
        target.transform.position = data.node.vector3Param;
        target.transform.rotation = Quaternion.Euler(0, data.node.floatParam, 0);

        // EnableAI is sent only with true; a false boolParam leaves the AI as the respawn left it.
        if (data.node.boolParam)
            target.SendMessage("EnableAI", data.node.boolParam, SendMessageOptions.DontRequireReceiver);
        break;
    case EventCharControlType.Move : // 캐릭터 Goto
        {
            AICharacterBehaviour character = target.GetComponentInChildren<AICharacterBehaviour>();
            if (character == null) {
                WDLogger.LogError("ERROR : Not exist AICharacterBehaviour to target object.", gameObject);
                yield break;
            }
            
            // With boolParam the chain waits until IsArrived reports true; otherwise it continues
            // at once.
            character.Move(data.node.vector3Param, data.node.intParam2, data.node.floatParam);
            if (data.node.boolParam) {
                while(!character.IsArrived()) {
                    yield return null;
                }
            }
        }
        break;
    case EventCharControlType.Stop :
        {
            AICharacterBehaviour character = target.GetComponentInChildren<AICharacterBehaviour>();
            if (character == null) {
                WDLogger.LogError("ERROR : Not exist AICharacterBehaviour to target object.", gameObject);
                yield break;
            }
            
            character.Stop();
        }
        break;
    case EventCharControlType.AI :
        // Activates the target first and sends EnableAI only if it is active in the hierarchy,
        // which also requires its parents to be active.
        target.SetActive(true);
        if (target.activeInHierarchy)
            target.SendMessage("EnableAI", data.node.boolParam, SendMessageOptions.DontRequireReceiver);
        break;
    case EventCharControlType.Animation :
        {
            Animator anim = target.GetComponentInChildren<Animator>();
            if (anim == null) {
                WDLogger.LogError("ERROR : Cannot find Animator component to target object.", gameObject);
                yield break;
            }
            switch ((EventAnimationType)data.node.intParam2) {
            case EventAnimationType.Play :
            case EventAnimationType.CrossFade :
                {
                    // With boolParam, AnimatorExtend first switches back to its original
                    // controller. Play starts the state named stringParam1 immediately, CrossFade
                    // blends into it over floatParam, and Stop does nothing.
                    if (data.node.boolParam) {
                        AnimatorExtend anime_ch = target.GetComponentInChildren<AnimatorExtend>();
                        if (anime_ch != null) {
                            anime_ch.change_original_controller();
                        }
                    }

                    if (data.node.intParam2 == (int)EventAnimationType.Play)
                        anim.Play(data.node.stringParam1);
                    else
                        anim.CrossFade(data.node.stringParam1, data.node.floatParam);
                }
                break;
            case EventAnimationType.Stop :
                break;
            }
        }
        break;
    case EventCharControlType.Voice :
        {
            FacialAnimationBehaviour facial = target.GetComponentInChildren<FacialAnimationBehaviour>();
            if (facial == null) {
                WDLogger.LogError("ERROR : Cannot find FacialAnimationBehaviour component to target object.", gameObject);
                yield break;
            }
            switch ((EventVoiceType)data.node.intParam2) {
            case EventVoiceType.Play :
                    facial.PlayVoiceSound(data.node.stringParam1);
                break;
            case EventVoiceType.Stop :
                    facial.StopVoiceSound();
                break;
            }
        }
        break;
    case EventCharControlType.AddCompanion :
        // The companion helpers receive the target; stringParam1, boolParam and intParam2 are
        // passed through unchanged.
        Companion.AddCompanion(target, data.node.stringParam1, false);
        break;
    case EventCharControlType.RemoveCompanion :
        Companion.RemoveCompanion(target);
        break;
    case EventCharControlType.PauseCompanion :
        Companion.PauseCompanion(target, data.node.boolParam);
        break;
    case EventCharControlType.ContinueCompanionMove :
        Companion.ContinueCompanionMove(target, data.node.intParam2);
        break;
    }
  }

  /// <summary>
  /// A weighted pick among three branches, using vector3Param x, y and z as weights. Example:
  /// weights (1,2,1) give a total of 4, and a roll of 2.5 is not below 1 but is below 3, so slot 1
  /// is chosen, with odds of 2 in 4. A roll equal to the total falls through to slot 2.
  /// </summary>
  IEnumerator CoroutineRandom(EventNodeData data) {
    yield return null;
    float totalRate = data.node.vector3Param.x + data.node.vector3Param.y + data.node.vector3Param.z;
    float val = UnityEngine.Random.Range(0.0f, totalRate);
    if (val < data.node.vector3Param.x) {
        data.nextNodeIndex = 0;
    } else if (val < data.node.vector3Param.x + data.node.vector3Param.y) {
        data.nextNodeIndex = 1;
    } else {
        data.nextNodeIndex = 2;
    }
  }

  /// <summary>
  /// Pauses the chain for floatParam seconds of scaled game time, after the one-frame wait that
  /// every node begins with.
  /// </summary>
  IEnumerator CoroutineDelay(EventNodeData data) {
    yield return null;
    yield return new WaitForSeconds(data.node.floatParam);
  }

  /// <summary>
  /// With boolParam, binds the target to the player with offset vector3Param and a flag from
  /// intParam1 above 0; without it, unbinds whatever is bound. Without a player it does nothing.
  /// </summary>
  IEnumerator CoroutineBinder(EventNodeData data) {
    yield return null;

    if (GameManager.instance == null || GameManager.instance.player == null)
      yield break;
    
    if (data.node.boolParam) {
      GameObject target = GetTargetObject(this, data.node);
      if (target == null) {
        WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
        yield break;
      }
      GameManager.instance.player.BindingObject(target, data.node.vector3Param, data.node.intParam1 > 0 ? true : false);
    }
    else {
      GameManager.instance.player.UnbindingObject();
    }
  }

  /// <summary>
  /// Does nothing but take one frame before the chain continues on slot 0.
  /// </summary>
  IEnumerator CoroutineMemo(EventNodeData data) {
    // Do Nothing
    yield return null;
  }

  /// <summary>
  /// Sets the first OcclusionPortal on the target or its children to open or closed according to
  /// boolParam.
  /// </summary>
  IEnumerator CoroutineOcclusion(EventNodeData data) {
    yield return null;

    GameObject targetObject = GetTargetObject(this, data.node);
    if (targetObject == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    var occPortal = targetObject.GetComponentInChildren<OcclusionPortal>();
    if (occPortal == null) {
      WDLogger.LogError("ERROR : Cannot find OcclusionPortal component.", gameObject);
      yield break;
    }

    occPortal.open = data.node.boolParam;
  }
  
  /// <summary>
  /// Point camera control selected by intParam1: start one of four views, end, zoom, queue a
  /// transform or show the cursor. Only the queued-transform steps with boolParam hold the chain.
  /// </summary>
  IEnumerator CoroutinePointCamera(EventNodeData data) {
    yield return null;

    if (GameManager.instance == null || GameManager.instance.pointCamera == null)
      yield break;

    switch ((EventPointCameraType)data.node.intParam1) {
    case EventPointCameraType.Start :
        switch ((PointCameraBehaviour.ViewType)data.node.intParam2) {
        case PointCameraBehaviour.ViewType.Flying :
            GameManager.instance.pointCamera.StartPointCameraToFlying();
            break;
        case PointCameraBehaviour.ViewType.Observer :
            Vector2 horiRotRange;
            Vector2 vertRotRange;
            Vector2 resVec;

            // floatParam is the radius when positive and 1 otherwise; the monitor radius defaults
            // to radius + 0.2 and is never below 0.1. Example: floatParam 0 gives a radius of 1
            // and a monitor radius of 1.2.
            float radius = data.node.floatParam > Mathf.Epsilon ? data.node.floatParam : 1.0f;
            float monitorRadius = Mathf.Max(radius + 0.2f, 0.1f);
            
            horiRotRange  = new Vector2(-45.0f, 45.0f);
            vertRotRange  = new Vector2(-45.0f, 45.0f);
            resVec = Vector2.zero;
            // stringParam1 can hold comma-separated numbers: six set the horizontal and vertical
            // rotation ranges and the vector, and a seventh also sets the monitor radius. With
            // fewer than six, the ranges stay at -45..45 and the vector at zero. Example:
            // "-30,30,-10,20,0,0,1.5".
            string[] parseMonitorArgs = data.node.stringParam1.Split(',');
            if (parseMonitorArgs.Length >= 6) {
                horiRotRange.x = GameHelper.ToFloat(parseMonitorArgs[0]);
                horiRotRange.y = GameHelper.ToFloat(parseMonitorArgs[1]);
                vertRotRange.x = GameHelper.ToFloat(parseMonitorArgs[2]);
                vertRotRange.y = GameHelper.ToFloat(parseMonitorArgs[3]);
                resVec.x       = GameHelper.ToFloat(parseMonitorArgs[4]);
                resVec.y       = GameHelper.ToFloat(parseMonitorArgs[5]);
            }

            if (parseMonitorArgs.Length == 7) {
                monitorRadius  = GameHelper.ToFloat(parseMonitorArgs[6]);
            }
            GameManager.instance.pointCamera.StartPointCameraToObserver(this, data.node.boolParam, radius, horiRotRange, vertRotRange,
                                                                        resVec, monitorRadius, data.node.boolParam2);
            break;
        case PointCameraBehaviour.ViewType.Free :
            GameManager.instance.pointCamera.StartPointCameraToFree();
            break;
        case PointCameraBehaviour.ViewType.Cinema :
            {
                GameObject target = GetTargetObject(this, data.node);
                if (target == null) {
                  WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
                  yield break;
                }

                GameManager.instance.pointCamera.StartPointCameraToCinema(target.transform, data.node.boolParam);
            }
            break;
        }
        break;
    case EventPointCameraType.End :
        {
            GameManager.instance.pointCamera.EndPointCamera(data.node.boolParam);
        }
        break;
    case EventPointCameraType.ZoomInOut :
        switch ((EventPointCameraZoomType)data.node.intParam2) {
        case EventPointCameraZoomType.ZoomIn :
            Vector2 horiRotRange;
            Vector2 vertRotRange;
            Vector2 resVec;

            // The same defaults and parsing as the Observer start; the zoom value passed is
            // floatParam, or 0.2 when it is not positive.
            float radius = data.node.floatParam > Mathf.Epsilon ? data.node.floatParam : 1.0f;
            float monitorRadius = Mathf.Max(radius + 0.2f, 0.1f);
            
            horiRotRange  = new Vector2(-45.0f, 45.0f);
            vertRotRange  = new Vector2(-45.0f, 45.0f);
            resVec = Vector2.zero;
            string[] parseMonitorArgs = data.node.stringParam1.Split(',');
            if (parseMonitorArgs.Length >= 6) {
                horiRotRange.x = GameHelper.ToFloat(parseMonitorArgs[0]);
                horiRotRange.y = GameHelper.ToFloat(parseMonitorArgs[1]);
                vertRotRange.x = GameHelper.ToFloat(parseMonitorArgs[2]);
                vertRotRange.y = GameHelper.ToFloat(parseMonitorArgs[3]);
                resVec.x       = GameHelper.ToFloat(parseMonitorArgs[4]);
                resVec.y       = GameHelper.ToFloat(parseMonitorArgs[5]);
            }

            if (parseMonitorArgs.Length == 7) {
                monitorRadius  = GameHelper.ToFloat(parseMonitorArgs[6]);
            }

            GameManager.instance.pointCamera.ZoomIn(this, data.node.floatParam > Mathf.Epsilon ? data.node.floatParam : 0.2f, horiRotRange, vertRotRange,
                                                    resVec, monitorRadius);
            break;
        case EventPointCameraZoomType.ZoomOut :
            GameManager.instance.pointCamera.ZoomOut();
            break;
        }
        break;
    case EventPointCameraType.Transform :
        switch ((EventPointCameraTransformType)data.node.intParam2) {
        case EventPointCameraTransformType.Position :
            {
                if (data.node.boolParam) {
                    // boolParam makes the queued position an offset along this trigger's axes;
                    // otherwise it is absolute. Nothing moves until ApplyTransform or a LookAt
                    // applies it.
                    GameManager.instance.pointCamera.reservedPosition = transform.position + transform.TransformDirection(data.node.vector3Param);
                }
                else {
                    GameManager.instance.pointCamera.reservedPosition = data.node.vector3Param;
                }
            }
            break;
        case EventPointCameraTransformType.Rotation :
            {
                if (data.node.boolParam) {
                    GameManager.instance.pointCamera.reservedRotation = Quaternion.Euler(transform.rotation.eulerAngles.x + data.node.vector3Param.x, 
                                                                                         transform.rotation.eulerAngles.y + data.node.vector3Param.y, 
                                                                                         transform.rotation.eulerAngles.z + data.node.vector3Param.z);
                }
                else {
                    GameManager.instance.pointCamera.reservedRotation = Quaternion.Euler(data.node.vector3Param);
                }
            }
            break;
        case EventPointCameraTransformType.ApplyTransform :
            // Applies the queued position and rotation; with boolParam the chain then waits 0.5 s.
            GameManager.instance.pointCamera.SetReservedTransform(data.node.boolParam);
            if (data.node.boolParam) {
                yield return new WaitForSeconds(0.5f);
            }
            break;
        case EventPointCameraTransformType.LookAt :
            {
                GameObject target = GetTargetObject(this, data.node);
                if (target == null) {
                  WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
                  yield break;
                }
    
                // Keeps the camera where it is and queues a rotation facing the target, then
                // applies it straight away.
                GameManager.instance.pointCamera.reservedPosition = GameManager.instance.pointCamera.transform.position;
                GameManager.instance.pointCamera.reservedRotation = Quaternion.LookRotation(target.transform.position - GameManager.instance.pointCamera.transform.position);
                GameManager.instance.pointCamera.SetReservedTransform(data.node.boolParam);
                if (data.node.boolParam) {
                  yield return new WaitForSeconds(0.5f);
                }
            }
            break;
        case EventPointCameraTransformType.LookAtPosition :
            {
                // The same as LookAt, but it faces the world point vector3Param.
                GameManager.instance.pointCamera.reservedPosition = GameManager.instance.pointCamera.transform.position;
                GameManager.instance.pointCamera.reservedRotation = Quaternion.LookRotation(data.node.vector3Param - GameManager.instance.pointCamera.transform.position);
                GameManager.instance.pointCamera.SetReservedTransform(data.node.boolParam);
                if (data.node.boolParam) {
                  yield return new WaitForSeconds(0.5f);
                }
            }
            break;
        }
        break;
    case EventPointCameraType.CursorVisible :
        GameManager.instance.pointCamera.SetCursorVisible(data.node.boolParam);
        break;
    }
  }
  
  /// <summary>
  /// Inventory changes through GameManager. AddItem and AddDocument with boolParam wait until the
  /// inventory UI is no longer active.
  /// </summary>
  IEnumerator CoroutineItem(EventNodeData data) {
    yield return null;

    if (GameManager.instance == null)
      yield break;

    switch ((EventItemType)data.node.intParam1) {
    case EventItemType.AddItem :
        // For this item id on VeryHard, also records this trigger's hierarchy-path hash in
        // magicPens, the key that HasThisMagicPen checks.
        if (data.node.intParam2 == 40040 && Global.playerInfo.difficulty == LevelofDifficulty.VeryHard) {
            var itemName = String.Empty;
            var parent   = gameObject.transform;
            do
            {
                itemName = "/" + parent.name + itemName;
                parent = parent.parent;
            }
            while (parent != null);
            var hash = Animator.StringToHash(itemName);
            if (!Global.playerInfo.magicPens.ContainsKey(hash)) {
                Global.playerInfo.magicPens.Add(hash, false);
            }
        }
        
        GameManager.instance.AddItem(data.node.intParam2, 1, data.node.boolParam, data.node.boolParam2);
        if (data.node.boolParam) {
          while (GameManager.instance.UI.inventory.gameObject.activeInHierarchy)
            yield return null;
        }
        break;
    case EventItemType.RemoveItem :
        // The count is truncated after applying the floor of one: 2.7 removes 2 and 0.5 removes 1.
        GameManager.instance.RemoveItem(data.node.intParam2, (int)Mathf.Max(data.node.floatParam, 1)); // <= 제거수가 0 이하이면 1개 제거
        break;
    case EventItemType.AddMail :
        GameManager.instance.AddMail(data.node.intParam2);
        break;
    case EventItemType.AddDocument :
        GameManager.instance.AddDocument(data.node.intParam2, data.node.boolParam);
        if (data.node.boolParam) {
          while (GameManager.instance.UI.inventory.gameObject.activeInHierarchy)
            yield return null;
        }
        break;
    }
  }

  /// <summary>
  /// Plays, stops or pauses the first ParticleSystem on the target or its children; when none is
  /// found the node ends without logging.
  /// </summary>
  IEnumerator CoroutineEffect(EventNodeData data) {
    yield return null;

    GameObject targetObject = GetTargetObject(this, data.node);
    if (targetObject == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    ParticleSystem particleSystem = targetObject.GetComponentInChildren<ParticleSystem>();
    if (particleSystem == null)
      yield break;

    switch ((EventEffectType)data.node.intParam1) {
    case EventEffectType.Play :
      particleSystem.Play();
      break;
    case EventEffectType.Stop :
      particleSystem.Stop();
      break;
    case EventEffectType.Pause :
      particleSystem.Pause();
      break;
    }
  }

  /// <summary>
  /// Shows the localized string for key stringParam1 on the monologue bar and continues without
  /// waiting.
  /// </summary>
  IEnumerator CoroutineMonologueMessageBar(EventNodeData data) {
    yield return null;

    if (GameManager.instance == null || GameManager.instance.UI.monologueMessageBar == null)
      yield break;

    GameManager.instance.UI.monologueMessageBar.SetText(Global.stringManager.GetString(data.node.stringParam1), false);
  }
  
  /// <summary>
  /// Start takes input away from the player and, with boolParam, fades to black before running the
  /// command string. Play starts a cinema take and waits for its result to choose the branch. End
  /// restores the characters and input, and Command only runs the command string.
  /// </summary>
  IEnumerator CoroutineCutScene(EventNodeData data) {
    yield return null;
    switch ((EventCutSceneType)data.node.intParam1) {
    case EventCutSceneType.Start :
        {
            GameManager.instance.player.ignoreInput = true;
            if (data.node.boolParam) {
                GameManager.instance.isCinemaState = true;
                Global.soundManager.dontPlaySound = true;
                // The fader is looked up by the absolute path /ScreenFader at the scene root.
                ScreenFaderBehaviour screenFader = GameObject.Find("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
                if (screenFader != null) {
                    screenFader.SetColor(Color.black);
                    screenFader.duration = 0.5f;
                    screenFader.FadeOut();
                    yield return new WaitForSeconds(0.5f);
                }
            }
            
            yield return null;
            if (GameManager.instance != null) {
                GameManager.instance.CinemaCameraEnableMessage(true);
            }

            Command[] commands = GameHelper.CommandParser(data.node.stringParam1);
            GameManager.instance.ParseCommand(commands);
            // dontPlaySound is set only on the faded path, but it is always cleared once the
            // commands have run.
            Global.soundManager.dontPlaySound = false;
        }
        break;
    case EventCutSceneType.Play :
        {
            EventTriggerMessage message = new EventTriggerMessage();
            message.trigger = this;
            message.strParam = data.node.stringParam1;
            GameManager.instance.PlayCinemaTake(message);
            
            yield return null;
            if (data.node.boolParam) {
                ScreenFaderBehaviour screenFader = null;
                screenFader = GameObject.Find("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
                if (screenFader != null) {
                    yield return new WaitForSeconds(0.2f);
                    screenFader.SetColor(Color.black);
                    screenFader.duration = 0.5f;
                    screenFader.FadeIn();
                    yield return new WaitForSeconds(0.5f);
                }
            }
            while (message.result == -1) {
                yield return null;
            }
            // A result of 0 or more becomes the branch index, and a value above 2 then ends the
            // chain; a negative result other than -1 keeps slot 0.
            if (message.result >= 0) {
              data.nextNodeIndex = message.result;
            }
        }
        break;
    case EventCutSceneType.End :
        {
            if (GameManager.instance != null) {
                GameManager.instance.CinemaCameraEnableMessage(false);
            }
            
            Singleton<CinemaETManager>.Instance.close_door();
            // Each character's active flag is saved, the object is turned off for one frame and
            // then set back to the saved flag, so those that were active run OnDisable and
            // OnEnable again. The two characters with AI also get their AI flag back.
            bool active_player = GameManager.instance.player.gameObject.activeSelf;
            GameManager.instance.player.gameObject.SetActive(false);
            bool active_sunga = GameManager.instance.sungA.gameObject.activeSelf;
            GameManager.instance.sungA.gameObject.SetActive(false);
            bool active_jihyeon = GameManager.instance.jiHyeon.gameObject.activeSelf;
            GameManager.instance.jiHyeon.gameObject.SetActive(false);
            bool active_soyoung = GameManager.instance.soYoung.gameObject.activeSelf;
            GameManager.instance.soYoung.gameObject.SetActive(false);
            bool active_minji = GameManager.instance.minJi.gameObject.activeSelf;
            GameManager.instance.minJi.gameObject.SetActive(false);

            bool active_bonGu = GameManager.instance.bonGu.gameObject.activeSelf;
            bool enableAI_bonGu = GameManager.instance.bonGu.IsEnabledAI();
            GameManager.instance.bonGu.StateisVisible();
            GameManager.instance.dalSu.StateisVisible();
            GameManager.instance.bonGu.gameObject.SetActive(false);

            bool active_dalSu = GameManager.instance.dalSu.gameObject.activeSelf;
            bool enableAI_dalSu = GameManager.instance.dalSu.IsEnabledAI();
            GameManager.instance.dalSu.gameObject.SetActive(false);

            yield return null;
            
            GameManager.instance.player.gameObject.SetActive(active_player);
            GameManager.instance.sungA.gameObject.SetActive(active_sunga);
            GameManager.instance.jiHyeon.gameObject.SetActive(active_jihyeon);
            GameManager.instance.soYoung.gameObject.SetActive(active_soyoung);
            GameManager.instance.minJi.gameObject.SetActive(active_minji);
            GameManager.instance.bonGu.gameObject.SetActive(active_bonGu);
            GameManager.instance.bonGu.EnableAI(enableAI_bonGu);
            GameManager.instance.dalSu.gameObject.SetActive(active_dalSu);
            GameManager.instance.dalSu.EnableAI(enableAI_dalSu);
            yield return null;
            Singleton<CinemaETManager>.Instance.end_cinema_lightsetting();

            // With boolParam the fade-in starts after 0.5 s but is not waited for; input is given
            // back after it.
            if (data.node.boolParam) {
              ScreenFaderBehaviour screenFader = GameObject.Find("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
              if (screenFader != null) {
                  yield return new WaitForSeconds(0.5f);
                  screenFader.SetColor(Color.black);
                  screenFader.duration = 0.5f;
                  screenFader.FadeIn();
              }
            }

            GameManager.instance.player.RefreshMoveControl();
            GameManager.instance.player.ignoreInput = false;
        }
        break;
    case EventCutSceneType.Command :
        {
            Command[] commands = GameHelper.CommandParser(data.node.stringParam1);
            GameManager.instance.ParseCommand(commands);
        }
        break;
    }

  }
  
  /// <summary>
  /// intParam1 0 and 1 call FadeIn and FadeOut with black, 2 and 3 do the same with white, each
  /// over 1 s; boolParam makes the chain wait that long, and other values do nothing.
  /// </summary>
  IEnumerator CoroutineScreenFader(EventNodeData data) {
    yield return null;
    ScreenFaderBehaviour screenFader = GameObject.Find("/ScreenFader").GetComponent<ScreenFaderBehaviour>();
    if (screenFader == null) {
      WDLogger.LogError("ERROR : Cannot find screen fader obejct.", gameObject);
      yield break;
    }

    if (data.node.intParam1 == 0) {
        screenFader.SetColor(Color.black);
        screenFader.duration = 1.0f;
        screenFader.FadeIn();
      if (data.node.boolParam) {
        yield return new WaitForSeconds(screenFader.duration);
      }
    }
    else if (data.node.intParam1 == 1) {
        screenFader.SetColor(Color.black);
        screenFader.duration = 1.0f;
        screenFader.FadeOut();
      if (data.node.boolParam) {
        yield return new WaitForSeconds(screenFader.duration);
      }
    }
    else if (data.node.intParam1 == 2) {
        screenFader.SetColor(Color.white);
        screenFader.duration = 1.0f;
        screenFader.FadeIn();
      if (data.node.boolParam) {
        yield return new WaitForSeconds(screenFader.duration);
      }
    }
    else if (data.node.intParam1 == 3) {
        screenFader.SetColor(Color.white);
        screenFader.duration = 1.0f;
        screenFader.FadeOut();
      if (data.node.boolParam) {
        yield return new WaitForSeconds(screenFader.duration);
      }
    }
  }

  /// <summary>
  /// Calls Toggle, TurnOn or TurnOff with boolParam, then holds the chain while the controller
  /// reports isBusy.
  /// </summary>
  IEnumerator CoroutineLightController(EventNodeData data) {
    yield return null;

    GameObject targetObject = GetTargetObject(this, data.node);
    if (targetObject == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    LightControllerBehaviour lightController = targetObject.GetComponentInChildren<LightControllerBehaviour>();
    if (lightController == null) {
      WDLogger.LogError("ERROR : Cannot find LightControllerBehaviour component.", gameObject);
      yield break;
    }

    switch ((EventLightControllerType)data.node.intParam1) {
      case EventLightControllerType.Toggle:
        lightController.Toggle(data.node.boolParam);
        break;
      case EventLightControllerType.TurnOn :
        lightController.TurnOn(data.node.boolParam);
        break;
      case EventLightControllerType.TurnOff :
        lightController.TurnOff(data.node.boolParam);
        break;
    }
    while (lightController.isBusy) {
      yield return null;
    }
  }

  /// <summary>
  /// Adds floatParam, which may be negative, to the friendly point slot chosen by targetObjectType
  /// and clamps the result to 0..200. Example: 190 + 25 stores 200. Any other target type changes
  /// nothing.
  /// </summary>
  IEnumerator CoroutineFriendlyPoint(EventNodeData data) {
    yield return null;

    PlayerInfo.FriendlyPoint index = PlayerInfo.FriendlyPoint.None;
    switch (data.node.targetObjectType) {
    case EventTargetObjectType.SungA    : index = PlayerInfo.FriendlyPoint.SungA; break;
    case EventTargetObjectType.JiHyeon  : index = PlayerInfo.FriendlyPoint.JiHyeon; break;
    case EventTargetObjectType.SoYoung  : index = PlayerInfo.FriendlyPoint.SoYoung; break;
    case EventTargetObjectType.MinJi    : index = PlayerInfo.FriendlyPoint.MinJi; break;
    }

    if (index != PlayerInfo.FriendlyPoint.None)
      Global.playerInfo.friendlyPoint[(int)index] = Mathf.Clamp(Global.playerInfo.friendlyPoint[(int)index] + data.node.floatParam, 0.0f, 200.0f);
  }

  /// <summary>
  /// Passes the localized string for stringParam1 and floatParam to the caption and continues at
  /// once.
  /// </summary>
  IEnumerator CoroutineInGameCaption(EventNodeData data) {
    yield return null;
    GameManager.instance.UI.inGameCaption.Show(Global.stringManager.GetString(data.node.stringParam1), data.node.floatParam);
  }

  /// <summary>
  /// Starts the QTE given by intParam1, waits until the panel stops running and then 0.5 s more;
  /// success takes slot 0 and failure slot 1.
  /// </summary>
  IEnumerator CoroutineQTE(EventNodeData data) {
    yield return null;

    GameManager.instance.StartQTE((GameManager.QTE)data.node.intParam1);
    while (GameManager.instance.UI.qtePanel.isRun) {
      yield return null;
    }

    yield return new WaitForSeconds(0.5f);
    data.nextNodeIndex = GameManager.instance.UI.qtePanel.result ? 0 : 1;
  }
  
  /// <summary>
  /// Starts nothing itself: it waits until GameManager's current QTE equals intParam1, such as one
  /// started by another chain, then reads the outcome in the same way.
  /// </summary>
  IEnumerator CoroutineCheckQTE(EventNodeData data) {
    yield return null;

    while (GameManager.instance.currentQTE != (GameManager.QTE)data.node.intParam1) {
      yield return null;
    }

    while (GameManager.instance.UI.qtePanel.isRun) {
      yield return null;
    }

    yield return new WaitForSeconds(0.5f);
    data.nextNodeIndex = GameManager.instance.UI.qtePanel.result ? 0 : 1;
  }

  IEnumerator CoroutineFailedQTE(EventNodeData data) {
    yield return null;
    GameManager.instance.FailJiMinQTE();
  }

  /// <summary>
  /// Drives the legacy Animation component on the target itself, not its children. Play and
  /// CrossFade enable it first, and Stop also disables it.
  /// </summary>
  IEnumerator CoroutineAnimation(EventNodeData data) {
    yield return null;

    GameObject targetObject = GetTargetObject(this, data.node);
    if (targetObject == null) {
      WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
      yield break;
    }

    Animation animation = targetObject.GetComponent<Animation>();
    if (animation == null) {
      WDLogger.LogError("ERROR : Cannot find animation component.", gameObject);
      yield break;    
    }

    switch ((EventAnimationType)data.node.intParam1) {
    case EventAnimationType.Play :
        animation.enabled = true;
        animation.Play(data.node.stringParam1);
      break;
    case EventAnimationType.CrossFade :
        animation.enabled = true;
        animation.CrossFade(data.node.stringParam1, data.node.floatParam);
      break;
    case EventAnimationType.Stop :
        animation.Stop();
        animation.enabled = false;
      break;
    }
  }
  
  /// <summary>
  /// Maps a node's targetObjectType to a GameObject. It returns null for a type not handled here,
  /// when GameManager is absent, when Parent has no parent, or when CollisionObject has no current
  /// collider.
  /// </summary>
  public static GameObject GetTargetObject(EventTrigger trigger, EventNode node) {
    GameObject target = null;
    switch (node.targetObjectType) {
    case EventTargetObjectType.Parent :
      if (trigger.transform.parent != null)
        target = trigger.transform.parent.gameObject;
      break;
    case EventTargetObjectType.Self :
      target = trigger.gameObject;
      break;
    case EventTargetObjectType.GameObject :
      target = node.objectParam;
      break;
    case EventTargetObjectType.GameManager :
      if (GameManager.instance != null)
        target = GameManager.instance.gameObject;
      break;
    case EventTargetObjectType.MainCamera :
      if (GameManager.instance != null)
        target = GameManager.instance.mainCamera.gameObject;
      break;
    case EventTargetObjectType.PointCamera :
      if (GameManager.instance != null)
        target = GameManager.instance.pointCamera.gameObject;
      break;
    case EventTargetObjectType.CollisionObject :
      target = trigger.currCollisionObject;
      break;
    case EventTargetObjectType.Player :
      if (GameManager.instance != null)
        target = GameManager.instance.player.gameObject;
      break;
    case EventTargetObjectType.HeeMin :
      if (GameManager.instance != null)
        target = GameManager.instance.heeMin.gameObject;
      break;
    case EventTargetObjectType.SungA :
      if (GameManager.instance != null)
        target = GameManager.instance.sungA.gameObject;
      break;
    case EventTargetObjectType.JiHyeon :
      if (GameManager.instance != null)
        target = GameManager.instance.jiHyeon.gameObject;
      break;
    case EventTargetObjectType.SoYoung :
      if (GameManager.instance != null)
        target = GameManager.instance.soYoung.gameObject;
      break;
    case EventTargetObjectType.MinJi :
      if (GameManager.instance != null)
        target = GameManager.instance.minJi.gameObject;
      break;
    case EventTargetObjectType.BonGu :
      if(GameManager.instance != null)
        target = GameManager.instance.bonGu.gameObject;
      break;
    case EventTargetObjectType.DalSu:
      if (GameManager.instance != null)
          target = GameManager.instance.dalSu.gameObject;
      break;
    case EventTargetObjectType.CinemaAssets :
      if (GameManager.instance != null)
        target = GameManager.instance.cinemaAssets;
      break;
    case EventTargetObjectType.WomanHead :
        if (GameManager.instance != null)
            target = GameManager.instance.womanHead.gameObject;
        break;
    }

    return target;
  }

  /// <summary>
  /// FadeIn calls PlayAudio and FadeOut calls FadeOutStop on the AmbienceAudioTrigger found on the
  /// target itself.
  /// </summary>
  IEnumerator CoroutineAmbienceAudio(EventNodeData data) {
    yield return null;

    switch ((AmbienceAudioControlType)data.node.intParam1) {
    case AmbienceAudioControlType.FadeIn :
      GameObject targetObject = GetTargetObject(this, data.node);
      if (targetObject == null) {
        WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
        yield break;
      }

      AmbienceAudioTrigger ambienceAudioTrigger = targetObject.GetComponent<AmbienceAudioTrigger>();
      ambienceAudioTrigger.PlayAudio();
      break;
    case AmbienceAudioControlType.FadeOut :
      GameObject targetObject2 = GetTargetObject(this, data.node);
      if (targetObject2 == null) {
        WDLogger.LogError("ERROR : Cannot find target object.", gameObject);
        yield break;
      }

      AmbienceAudioTrigger ambienceAudioTrigger2 = targetObject2.GetComponent<AmbienceAudioTrigger>();
      ambienceAudioTrigger2.FadeOutStop();
      break;
    }
  }

    /// <summary>
    /// Start reads four comma-separated integers from stringParam1: left and right default
    /// strengths, a pack index and an id; with fewer than four they stay 0. Timings come from
    /// vector3Param x, y and z as total, vibration and interval time. Start and StartById do
    /// nothing while a vibration is playing, and End stops only when one is.
    /// </summary>
    IEnumerator CoroutineVibration(EventNodeData data)
    {
        yield return null;

        switch ((VibrationType)data.node.intParam1)
        {
            case VibrationType.Start:
                VibrationManager.VibrationData vibrationData;
                vibrationData = new VibrationManager.VibrationData();
                string[] splitValue = data.node.stringParam1.Split(',');
                int vibrationPackIndex = 0;
                int vibrationID = 0;
                if (splitValue.Length >= 4)
                {
                    vibrationData.defaultVibrationL = GameHelper.ToInt(splitValue[0]);
                    vibrationData.defaultVibrationR = GameHelper.ToInt(splitValue[1]);
                    vibrationPackIndex = GameHelper.ToInt(splitValue[2]);
                    vibrationID = GameHelper.ToInt(splitValue[3]);
                }
                vibrationData.totalTime = data.node.vector3Param.x;
                vibrationData.vibrationTime = data.node.vector3Param.y;
                vibrationData.intervalTime = data.node.vector3Param.z;

                if (!VibrationManager.Instance.isPlay)
                {
                    VibrationManager.Instance.StartVibration(vibrationData, vibrationPackIndex, vibrationID);
                }
                break;

            case VibrationType.End:
                if (VibrationManager.Instance.isPlay)
                {
                    VibrationManager.Instance.StopVibration();
                }
                break;

            case VibrationType.StartById:
                if (!VibrationManager.Instance.isPlay)
                {
                    VibrationManager.Instance.StartVibrationByID(data.node.intParam2);
                }
                break;
        }
    }

  #endregion private methods
}
