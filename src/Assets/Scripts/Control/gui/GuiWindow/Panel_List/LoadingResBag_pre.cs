using UnityEngine;

public class LoadingResBag_pre : ViewBase, AlertHandler
{

	// Use this for initialization
	void Start ()
	{
	    transform.localPosition = new Vector3(0, 0, -301);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
    public void F_ShowAlert(string Parameter)
    {
        // The database is made ready only when the alert is shown, not in Start.
        safeUseDB();
    }
    public void F_ClosedAlert()
    {
    }
}
