using UnityEngine;

// Game core: plays a model's animator states by name.
public class AnimatorControl
{
    public Animator animator;

    public AnimatorControl(Animator animator) { this.animator = animator; }

    public void Play(string stateName)
    {
        if (!string.IsNullOrEmpty(stateName)) animator.Play(stateName, 0, 0);
    }

    public void SetInteger(string name, int value) { animator.SetInteger(name, value); }

    // Sets the run-type parameter back to its start value after a controller swap.
    public void InitAnimatorTrigger() { animator.SetInteger("runType", 0); }

    // The controllers' triggers are named after the animator events.
    public void ResetAllTriggers()
    {
        foreach (string name in System.Enum.GetNames(typeof(AnimatorEventType))) animator.ResetTrigger(name);
    }

    public void PlayFlowerEat() { Play("Flower_Eat"); }
}
