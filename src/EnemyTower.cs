/*
 * Subtracts the damage of colliders tagged "shell" from the parent ship's per-tower health entry
 * at index Num, and hands destruction to the parent once that entry reaches zero or below; each
 * frame it copies health into a slider.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EnemyTower : MonoBehaviour
{
    public int Num;
    public bool Ship;
	public Slider hp;
	public EnemyShip Parent;

	public event System.Action<int> TowerDown;
	void OnTriggerEnter(Collider other)
	{
	    // A tower whose Num is 5 ignores shell hits here.
	    if (other.tag == "shell" && Num != 5)
	    {
		    Parent.towersHealth[Num] -= other.GetComponent<Shell>().damage;
		    if (Parent.towersHealth[Num] <= 0)
		    {
			    DestroyTower();
		    }
	    }
	}

	public void DestroyTower()
	{
		Parent.DestroyTower(Num);
	}
	// Use this for initialization
	void Start ()
	{
		if (Parent == null)
		{
			// Falls back to the nearest EnemyShip up the hierarchy when none was assigned.
			Parent = GetComponentInParent<EnemyShip>();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (Ship)
	    {
			// A ship slider divides main health by 100, while a tower slider divides its entry by
			// 60.
			hp.value= Parent.mainHealth / 100f;
	    }
	    else
	    {
		    hp.value = Parent.towersHealth[Num] / 60f;
	    }
	    
	}
}
