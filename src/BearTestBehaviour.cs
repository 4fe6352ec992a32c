/*
 * Fits the player behaviour to a bear rig whose head bone also serves as the look-rolling part;
 * attack and harm transitions leave the animator untouched.
 */
using UnityEngine;
using System.Collections.Generic;

public class BearTestBehaviour : PlayerBehaviour {
    protected override GameObject getHead() {
        return transform.Find("body/bones/spine_root/head_container/head").gameObject;
    }

    protected override GameObject getLookRollingPart() {
        return transform.Find("body/bones/spine_root/head_container/head").gameObject;
    }

    protected override Dictionary<string, string> GetAnimationTransitionMap() {
        Dictionary<string, string> result = base.GetAnimationTransitionMap();
        // Overrides the inherited entry so following plays the run state.
        result["toFollow"] = "base.run";
        return result;
    }

    public override void Kill(DeathType deathType) {
        // Removes only this component; the GameObject stays in the scene.
        Destroy(this);
    }

    protected override void SwitchAnimationState(string animationTransition) {
        if (animationTransition == "toAttack") {
        } else if (animationTransition == "toHarm") {
        } else {
            base.SwitchAnimationState(animationTransition);
        }
    }
}
