/*
 * Start fills a list with six World entries numbered 1 to 6, each with its own array {0,1,2,5,6},
 * then prints the first world's number and fourth enemy, giving "1 5".
 */
using UnityEngine;
using System.Collections.Generic;

public class ContructorExample : MonoBehaviour {

	[System.Serializable]
	public class World
	{
		public int world;
		public int[] enemy;
		
		public World(int w, int[] e)
		{
			this.world = w;
			this.enemy = e;
		}
	}
	
	List<World> iWorlds = new List<World>(); 
	
	void Start()
	{
		iWorlds.Add(new World(1,new int[]{0,1,2,5,6}));
		iWorlds.Add(new World(2,new int[]{0,1,2,5,6}));
		iWorlds.Add(new World(3,new int[]{0,1,2,5,6}));
		iWorlds.Add(new World(4,new int[]{0,1,2,5,6}));
		iWorlds.Add(new World(5,new int[]{0,1,2,5,6}));
		iWorlds.Add(new World(6,new int[]{0,1,2,5,6}));
		print(iWorlds[0].world + " " + iWorlds[0].enemy[3]);
	}	
	
}
