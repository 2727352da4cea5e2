using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled trap; Init picks a type at random, and Update moves or spins the "deadbox" child.
/// </summary>
public class Scrpit_LeftRight : CanPoolObject
{	
	//type of trap
	public TrapType trapType; 

	//1.truc quay
	//rotating in the direction
	// right to left is true
	public bool rightToLeft;
	private int dir = 1;

	//2.Xoay quanh 1 truc co dinh
	//the trap will move between the movingPos that have been set


	//speed
	public float speed;

	private List<Transform> lstPosMoving;
	private int indexMoving;

	private Transform _tranform;

	private bool inited;

	void Start()
	{
		// Requires a child named "deadbox"; only that child is rotated or moved, not the root.
		_tranform = transform.Find("deadbox");
		if (rightToLeft == true)
		{
			dir = -1;
		}

		// A speed of 0 counts as unset: rotate gets 1 and moving gets 5, while stand keeps 0.
		if (speed == 0)
		{
			if (trapType == TrapType.rotate)
			{
				speed = 1;
			}else if (trapType == TrapType.moving)
			{
				speed = 5;
			}
		}

		lstPosMoving = new List<Transform>();
		// Requires a child named "movingPos"; its children are the waypoints, visited in hierarchy
		// order.
		foreach (Transform item in transform.Find("movingPos"))
		{
			lstPosMoving.Add(item.transform);
		}
	}

	// Use this for initialization
	public void Init(Vector3 pos)
	{
		// The integer Range excludes its maximum, so this gives 0, 1 or 2, and the offsets below
		// run from -3 to 2.
		int giatri = UnityEngine.Random.Range(0, 3);
		if (giatri == 0)
		{
			trapType = TrapType.stand;		
			pos += new Vector3(UnityEngine.Random.Range(-3,3), UnityEngine.Random.Range(-3, 3));
			this.transform.Rotate(new Vector3(0,0,UnityEngine.Random.Range(0, 360)));
		} else if (giatri == 1)
		{
			trapType = TrapType.rotate;		
			pos += new Vector3(UnityEngine.Random.Range(-3,3), UnityEngine.Random.Range(-3, 3));
			rightToLeft = UnityEngine.Random.Range(0,2)==1;
			dir = rightToLeft ? -1 : 1;
        	speed = UnityEngine.Random.Range(0.3f,2.0f);
			this.transform.Rotate(new Vector3(0,0,UnityEngine.Random.Range(0, 360)));
		} else if (giatri == 2)
		{
			trapType = TrapType.moving;		
			pos += new Vector3(UnityEngine.Random.Range(-1,1), UnityEngine.Random.Range(-1, 1));
        	// Integer overload, so speed is 3, 4, 5 or 6.
        	speed = UnityEngine.Random.Range(3,7);
			this.transform.Rotate(new Vector3(0,0,UnityEngine.Random.Range(0, 360)));
		}	
		this.transform.position = pos;
	}

	void Update () 
	{		
		if (trapType == TrapType.rotate)
		{
			// Degrees per frame with no deltaTime, so the spin rate follows the frame rate.
			_tranform.Rotate(Vector3.forward*speed*dir);
		}else if (trapType == TrapType.moving)
		{
			if (lstPosMoving.Count>0 && indexMoving <= lstPosMoving.Count-1)
			{
				_tranform.position = Vector3.MoveTowards(_tranform.position, lstPosMoving[indexMoving].position, speed * Time.deltaTime);

				//if we are in the position, we will move to the next position
				if (_tranform.position == lstPosMoving[indexMoving].position)
				{
					indexMoving++;
					
					//if we reached the end position, reset to the first position
					if (indexMoving == lstPosMoving.Count)
					{
						indexMoving = 0;
					}
				}
			}
		}
	}



}
