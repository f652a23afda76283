/*
 * Scores the first item that hits an enemy and reacts according to the enemy's name. Only a
 * collision whose parent's name contains Item counts. Vampire and bull report the TakeHit score
 * and spawn blood; the baby reports 10 minus that score. Any score above DAMAGE_THRESHOLD calls
 * Die.
 */
using UnityEngine;
using System.Collections.Generic;


public class Enemy : MonoBehaviour {
	
	const float DAMAGE_THRESHOLD = 7;

	public List<string> vulnerabilities;
	
	bool hit;

	FightTask task;
	
	void Start () {
		task = GameObject.Find("Task").GetComponent<FightTask>();
		
		if(this.name.Contains("baby")){
			transform.position = new Vector3(6.5f, -2.6f, 0);
		}
		
		if(this.name.Contains("bull")){
			transform.position = new Vector3(7, -2.6f, 0);
		}
	}
	
    void OnCollisionEnter2D( Collision2D coll)
    {
        if(coll.transform.parent && coll.transform.parent.name.Contains("Item") && !hit){
			hit = true;
			
			float score = TakeHit(coll.transform.parent.GetComponent<DraggableItem>().info);
			if(this.name.Contains("vampire") || this.name.Contains("bull")){
				BloodSpurtsManager.Instance.SpawnBloodAtPosition(coll.contacts[0].point, Color.red, score);
				GameObject.Find("GameManager").GetComponent<GameManager>().ReportScore(score);
			}
			if(this.name.Contains("baby")){		
				GameObject.Find("GameManager").GetComponent<GameManager>().ReportScore(10-score);
				
				// A soft hit below 3.5 removes the first two children of the baby's head and shows
				// the hit sprite.
				if(score < 3.5f){
					Transform head = transform.FindChild("babyhead");
					Destroy(head.GetChild(0).gameObject);
					Destroy(head.GetChild(1).gameObject);
					head.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Art/Textures/enemies/babyhead_hit");
				}
			}
			
			if(score > DAMAGE_THRESHOLD){
				Die();
			}
		}
	}
	
	void Die(){
	
		if(!this.name.Contains("baby")){
			// The hit sprite path comes from the enemy name stored by FightTask.
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Art/Textures/enemies/"+task.enemy+"_hit");
		}
		
		if(!this.name.Contains("bull"))
			this.rigidbody2D.isKinematic = false;
		if(this.animation)
			this.animation.Stop();
	}

	float TakeHit(PickableItemInfo item){
		// A listed vulnerability always scores 10. Otherwise hardness 4, sharpness 3 and weight 2
		// give 2+3+1=6.
		if(vulnerabilities.Contains(item.name)){
			return 10;
		}
		
		return (item.traits[Trait.hardness]*0.5f) + (item.traits[Trait.sharpness]) + (item.traits[Trait.weight]*0.5f);
	}
	
}
