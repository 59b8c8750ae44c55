/*
 * Rearranges the options row at startup: it hides the restore button and moves the language and
 * reset buttons to local x -2 and 2, keeping their y and z.
 */
using UnityEngine;

[System.Serializable]
public class Options : MonoBehaviour
{
	public GameObject restoreBtn;
	public GameObject langBtn;
	public GameObject resetBtn;
	
	public void Start(){
		restoreBtn.SetActive(false);

		langBtn.transform.localPosition = new Vector3(-2, langBtn.transform.localPosition.y, langBtn.transform.localPosition.z);
		resetBtn.transform.localPosition = new Vector3(2, resetBtn.transform.localPosition.y, resetBtn.transform.localPosition.z);
	}
	
	public void Update(){
	}
}
