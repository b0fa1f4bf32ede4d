/*
 * Holds four root scene object names, each mapped to false, in one shared static dictionary.
 */
using System.Collections.Generic;

namespace Scene
{

	public class SceneStructureData
	{
		public static Dictionary<string, bool> s_BaseSceneStructure = new Dictionary<string, bool>()
		{
			{"Cameras",false},
			{"Lights",false},
			{"World",false},
			{"DynamicObjects",false}
		};
	}
}
