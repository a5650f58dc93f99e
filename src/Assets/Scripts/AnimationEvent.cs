using UnityEngine;

// the loading prefab's event, under the name the dialogs use
public class AnimationEvent : Ganeral_Event {
}
