/*
 * Moving block in the grid maze that steps one point along its route each time the manager calls
 * GoNext. It keeps its place as an index into route and its direction in forward, and keeps each
 * point's cube field current so the manager can see what occupies it.
 */
using System.Collections.Generic;
using UnityEngine;

public class L14103Cube : L14103BaseCube {
	public List<L14103Point> route = new List<L14103Point>();
	public L14103Point point;

	public RouteType routeType;

	int index;
    bool forward = true;
    
	
	void Awake () {
		index = route.FindIndex(obj => { return obj == point;});
	}
	
	public void GoNext()
	{
		point.cube = null;
		// Loop wraps around at the ends; Yoyo turns at the ends, so a three-point route visits 0,
		// 1, 2, 1, 0, 1.
		switch (routeType)
		{
            case RouteType.Loop:
                if (forward)
                {
                    if (index + 1 == route.Count)
                    {
                        index = 0;
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    if (index == 0)
                    {
                        index = route.Count - 1;
                    }
                    else
                    {
                        index--;
                    }
                }
                break;
            case RouteType.Yoyo:
				if(forward)
				{
					if(index+1==route.Count)
                    {
                        forward = false;
                        index--;
                    }else
                    {
                        index++;
                    }
                }
                else
                {
                    if (index == 0)
                    {
                        forward = true;
                        index++;
                    }
                    else
                    {
                        index--;
                    }
                }
                break;
        }

		// Meeting another moving cube bounces both: this one reverses and steps twice, the other
		// reverses and steps once. Example: at index 2 moving forward with a cube on 3, it goes to
		// 2, then 1, now moving backward. Any other occupant is simply overwritten.
		if(route[index].cube!=null)
		{
			if(route[index].cube is L14103Cube)
			{
				Debug.Log($"thisCube{this}   otherCube{route[index].cube}");
				var other =route[index].cube as L14103Cube;
				Reverse();
				GoNext();
				GoNext();//执行两次
				other.Reverse();
                other.GoNext();
                return;
			}
		}

		transform.localPosition = route[index].transform.localPosition;
		point = route[index];
		point.cube = this;
	}

	public void Reverse()
	{
		if(forward)
		{
			forward = false;
		}else
		{
			forward = true;
		}
	}


}
