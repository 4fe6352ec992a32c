/*
 * Adds an animation-driven state machine on top of ActorBehaviour. Subclasses supply a transition
 * map from animator bool parameter to state name, a state map from state name to ActorState, and
 * optional action animation names; Init caches all three. SwitchAnimationState raises exactly one
 * transition bool and derives the actor state from the maps. On each FixedProgress, the animator's
 * current and next state hashes are compared with those of the previous step to raise
 * OnActionStarted and OnActionEnded for action animations.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatefulActorBehaviour : ActorBehaviour {
	/// <summary>
	/// Action marks a one-shot animation in progress; DoAnimationAction sets it, and OnActionEnded
	/// restores the state of whatever animation is playing at that point.
	/// </summary>
	protected enum ActorState { Idle = 0, Move = 1, Fall = 2, Action = 3 }

    private int currentActorAnimationStateHash;
    
    protected ActorState currentActorState;
    
    private bool animationUpdatedManually = false;
    
    protected string lastActionTransition = "";
    
    private int nextActorAnimationStateHash = 0;

    protected Dictionary<string, string> animationTransMap;
    protected Dictionary<string, ActorState> animationStateMap;
    
    protected ActorState CurrentActorState {
        get {
            return this.currentActorState;
        }
        set {
            currentActorState = value;
        }
    }
    
    //empty methods for overriding
    protected virtual Dictionary<string, string> GetAnimationTransitionMap() { return null; }
    protected virtual Dictionary<string, ActorState> GetAnimationStateMap() { return null; }
    protected virtual IList<string> GetActionAnimations() { return null; }
    

    public override void Init() {
        base.Init();
        this.nextActorAnimationStateHash = 0;
        // Both maps are fetched once here and must be non-null before SwitchAnimationState or
        // OnActionEnded is used.
        this.animationTransMap = this.GetAnimationTransitionMap();
        this.animationStateMap = this.GetAnimationStateMap();
        this.lastActionTransition = "";
        InitMecanimEvents();
    }

    /// <summary>
    /// Fires a trigger rather than a bool and keeps the actor in Action until OnActionEnded
    /// resolves the state.
    /// </summary>
    protected virtual void DoAnimationAction(string animationTransition) {
        _animator.SetTrigger(animationTransition);
        CurrentActorState = ActorState.Action;
        lastActionTransition = animationTransition;
    }

    protected virtual void SwitchAnimationState(string animationTransition) {
        // All bools are cleared and this one raised only when it is not already set, so repeated
        // calls on every step do not keep resetting the animator; the actor state is updated
        // either way. The transition must be a key of the transition map and its target a key of
        // the state map, or the lookup throws.
        if (!_animator.GetBool(animationTransition)) {
            foreach (string anim in animationTransMap.Keys) {
                _animator.SetBool(anim, false);
            }
            _animator.SetBool(animationTransition, true);
        }
        CurrentActorState = animationStateMap[animationTransMap[animationTransition]];
    }
    
    public virtual void OnActionEnded(string eventName) {
        // Takes the state of the first mapped state name that layer 0 is currently in; if none
        // matches, the state and lastActionTransition stay as they were.
        foreach (string tname in animationStateMap.Keys) {
            if (_animator.GetCurrentAnimatorStateInfo(0).IsName(tname)) {
                CurrentActorState = animationStateMap[tname];
                lastActionTransition = "";
                break;
            }
        }
    }
    
    public virtual void OnActionStarted() { }

    private int lastEvent; 
    private int nextEvent;
    private Dictionary<int, string> Events;

    /// <summary>
    /// Seeds the last and next hashes from the animator's present state so the first comparison
    /// starts from real values; action names are hashed with Animator.StringToHash to match
    /// nameHash.
    /// </summary>
    private void InitMecanimEvents() {
        lastEvent = _animator.GetCurrentAnimatorStateInfo(0).nameHash;
        nextEvent = _animator.GetNextAnimatorStateInfo(0).nameHash;
        Events = new Dictionary<int, string>();
        if (GetActionAnimations() != null) {
            foreach (string aevent in GetActionAnimations()) {
                int hash = Animator.StringToHash(aevent);
                Events[hash] = aevent;
            }
        }
    }

    private void MecanimEventsFixedUpdateProgress() {
        AnimatorStateInfo currentEvent = _animator.GetCurrentAnimatorStateInfo(0);
        // Ended means the state seen on the previous step was an action and layer 0 has since left
        // it; started means the upcoming transition target changed on this step and is an action.
        // Both hashes are then stored for the next comparison.
        if ( (lastEvent != currentEvent.nameHash) && Events.ContainsKey(lastEvent) ) {
            OnActionEnded(Events[lastEvent]);
        }
        AnimatorStateInfo nextStateInfo = _animator.GetNextAnimatorStateInfo(0);
        if ( (nextEvent != nextStateInfo.nameHash) && Events.ContainsKey (nextStateInfo.nameHash) ) {
            OnActionStarted();
        }
        lastEvent = currentEvent.nameHash;
        nextEvent = nextStateInfo.nameHash;
    }

    public override void FixedProgress() {
        base.FixedProgress();
        MecanimEventsFixedUpdateProgress();
    }
}
