using UnityEngine;

[System.Serializable]
public class ParallaxScroll : MonoBehaviour {
   
    public Vector3 position = new Vector3(0.0001f, 0, 0);
    public Vector3 scale = new Vector3(0.0001f, 0.0001f, 0.0001f);
    private bool forward = true;

    public virtual void Start() {
        
    }

    /// <summary>
    /// The scale grows every frame without bound, while x bounces between 0 and 1.
    /// </summary>
    public virtual void Update() {
        gameObject.transform.localScale = gameObject.transform.localScale + scale;
        // The position is set to move back when x passes 1 and forward when it goes below 0,
        // reversing direction at the edges.
        if(gameObject.transform.position.x > 1) {
            forward = false;
        } else if(gameObject.transform.position.x < 0) {
            forward = true;
        }
        if(forward) {
            gameObject.transform.position = gameObject.transform.position + position;
        } else {
            gameObject.transform.position = gameObject.transform.position - position;
        }
	}
}
