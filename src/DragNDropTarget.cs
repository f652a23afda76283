/*
 * Scores an item dropped onto a target and plays the target's reaction. A child GoalZone forwards
 * its collisions to GoalZoneCollision, which accepts the first contact from an item that is no
 * longer being dragged, disables the goal collider, scores the item with Evaluate, runs
 * PrefabLogic and reports the score to the GameManager. TimeOut takes the same path with an empty
 * item info. Evaluate and PrefabLogic choose their case from substrings of the object's name.
 */
using UnityEngine;

public class DragNDropTarget : MonoBehaviour {

	DragNDropTask task;

	/// <summary>
	/// Set on the first accepted drop so that later collisions are ignored.
	/// </summary>
	bool hit;

	public bool changeZDepth;
	// Use this for initialization
	void Start () {
		task = GameObject.Find("Task").GetComponent<DragNDropTask>();
				
		// Fire targets start with their Flame child hidden; PrefabLogic shows it again for scores
		// above 7.
		if(name.Contains("fire"))
			transform.FindChild("Flame").gameObject.SetActive(false);
	}
	
	public void GoalZoneCollision(Collision2D coll){
		GameObject obj = coll.gameObject;
		// The colliding object is a child of the item, so the item's DraggableItem is read from
		// its parent.
		if(!hit && !obj.transform.parent.GetComponent<DraggableItem>().dragging){
			transform.FindChild("GoalZone").GetComponent<BoxCollider2D>().enabled = false;
			if(changeZDepth){
				// Pushes the item one unit further along z, for example from 0 to 1.
				obj.transform.parent.position += new Vector3(0,0,1);
			}
			hit = true;
			
			float score = Evaluate(obj.transform.parent.GetComponent<DraggableItem>().info);
			PrefabLogic(score);
			
			GameObject.Find("GameManager").GetComponent<GameManager>().ReportScore(score);
		}
	}
	
	public void TimeOut(){
		float score = Evaluate(new PickableItemInfo());
		PrefabLogic(score);
		
		GameObject.Find("GameManager").GetComponent<GameManager>().ReportScore(score);
	}
	
	void PrefabLogic(float score){
		// An orange that scores over 5 swaps to the squished sprite, and its polygon collider is
		// rebuilt so that it matches the new sprite.
		if(name.Contains("orange") && score > 5){
			Destroy(GetComponent<PolygonCollider2D>());
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Art/Textures/dragndropTargets/orange_squished");
			gameObject.AddComponent<PolygonCollider2D>();
			GetComponentInChildren<ParticleSystem>().Play();
		}
		else if(!name.Contains("orange") && GetComponentInChildren<ParticleSystem>() != null){
			GetComponentInChildren<ParticleSystem>().Play();
		}
		else if(!name.Contains("orange") && GetComponentInChildren<ParticleEmitter>() != null){
			if(score > 7){
				transform.FindChild("Flame").gameObject.SetActive(true);
			}
							
			ParticleEmitter[] emitters = GetComponentsInChildren<ParticleEmitter>();
			
			for(int i=0;i<emitters.Length;i++)
				emitters[i].Emit((int)score*5);
		}
	}
	
	float Evaluate(PickableItemInfo item){
		if(name.Contains("pot")){
			// Taste counts double and odor counts half, so taste 4 and odor 2 give 9.
			return (item.traits[Trait.taste]*2) + (item.traits[Trait.odor]*0.5f);
		}
		else if(name.Contains("fire")){
			return (item.traits[Trait.flammability]*2);			
		}
		else if(name.Contains("orange")){
			return (item.traits[Trait.weight]*0.75f) + (item.traits[Trait.sharpness]*0.25f);
		}
		
		else if(name.Contains("ramp")){
			float time;
			// Scores the seconds left on the Timer text; if parsing fails, time is 0.
			float.TryParse(GameObject.Find("Timer").GetComponent<TextMesh>().text, out time);
			return time;
		}
		
		Debug.Log("not an item");
		return 0;
	}
}
