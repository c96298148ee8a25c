using UnityEngine;
using UnityEngine.Events;

//добавляется к объекту с аниматором(Меню)
public class AnimationEvents : MonoBehaviour {

    public UnityEvent OnAnimationComplite;

	//выполняется евентом в caranimate AnimationClip
    public void onAnimationComplite() {
        // An animation event calls onAnimationComplite by name, so renaming that method unhooks
        // the clip.
        OnAnimationComplite.Invoke();
    }
}
