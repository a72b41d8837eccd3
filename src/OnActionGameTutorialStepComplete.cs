/*
 * Game event carrying the TutorialType passed to its constructor, identified by the name
 * OnActionGameTutorialStepComplete.
 */
using UnityEngine;

public class OnActionGameTutorialStepComplete : GameEvent
{
    public const string NAME = "OnActionGameTutorialStepComplete";
    public TutorialType tutorialType;

    public OnActionGameTutorialStepComplete(TutorialType tutorialType)
    {
        name = NAME;
        this.tutorialType = tutorialType;
    }
}
