/*
 * Slides this clickable panel along its local x axis, to 0 when opened and to -5.782 when closed,
 * on each mouse click or space key press. When each 0.6 s iTween move ends, its oncomplete
 * callback shows one arrow object and hides the other.
 */
using UnityEngine;

[System.Serializable]
public class InfoPanel : MonoBehaviour
{
	
	public GameObject setaEsq;
	public GameObject setaDir;
	
	public bool opened = false;
	
	public TextMesh infoTxt;
	
	void Start ()
	{
	}
	 	
	void OnMouseDown()
	{
		OpenClose();
	}

	
	public virtual void OpenClose()
	{
		opened = !opened;
		
		if(opened == true){
			// iTween calls the oncomplete method by name on this GameObject, so renaming the arrow
			// methods breaks the callback.
			iTween.MoveTo(gameObject,iTween.Hash("x",0f,"time",0.6f,"easetype","easeInOutQuad","islocal",true,"oncomplete","ChangeToSetaEsq"));
		}else{
			iTween.MoveTo(gameObject,iTween.Hash("x",-5.782f,"time",0.6f,"easetype","easeInOutQuad","islocal",true,"oncomplete","ChangeToSetaDir"));
		}
		
	}
	
	public virtual void ChangeToSetaEsq()
	{
		setaEsq.SetActive(true);
		setaDir.SetActive(false);
	}
	
	public virtual void ChangeToSetaDir()
	{
		setaEsq.SetActive(false);
		setaDir.SetActive(true);
	}
	
	void Update ()
	{
		if (Input.GetKeyDown ("space")){
			OpenClose();
		}
	}
}
