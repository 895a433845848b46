// The gameplay scene that the mission screens load by name. The jobs' parts add themselves through
// the partial methods below.
using UnityEngine;

namespace Host
{
	static partial class Scenes
	{
		// What the round's parts share while the scene is built.
		public class Round
		{
			public GameObject Canvas;
			public GameObject Player;
			public Camera Camera;
		}

		static partial void RoundCore(Round r);
		static partial void RoundWildlife(Round r);
		static partial void RoundExtras(Round r);

		static void Gameplay()
		{
			var r = new Round();
			r.Canvas = Canvas().gameObject;
			r.Camera = MainCamera();
			r.Player = Go("Player");
			r.Player.tag = "Player";
			RoundCore(r);
			RoundWildlife(r);
			RoundExtras(r);
		}
	}
}
