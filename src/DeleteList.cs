using UnityEngine;

public class DeleteList : MonoBehaviour {
    private WindowFit windowFit;
	// Start is called before the first frame update
	void Start () {
        // The WindowFit sits five levels up; the list item must keep that nesting.
        windowFit = transform.parent.parent.parent.parent.parent.gameObject.GetComponent<WindowFit>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Destroy()
    {
        // The layout update is deferred, so it runs after this object has been destroyed.
        windowFit.LayoutUpdate();
        Destroy(gameObject);
    }
}
