// Stand-in for Unity's scene manager: the build list is lv0 (the menu) then lv1 ... lv15, and the host builds
// each scene's objects.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	public static class SceneManager
	{
		static readonly string[] build = Enumerable.Range(0, 16).Select(i => "lv" + i).ToArray();
		static Scene active;
		static int? pending;

		// The host's builder, called once the old objects are gone.
		public static Action<Scene> sceneLoaded;

		public static Scene GetActiveScene() => active;

		public static void LoadScene(string sceneName)
		{
			Load(Array.IndexOf(build, sceneName), sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Load(sceneBuildIndex, sceneBuildIndex);
		}

		static void Load(int index, object asked)
		{
			if (index >= 0 && index < build.Length)
				pending = index;
			else
				Console.WriteLine("error: scene " + asked + " is not in the build");
		}

		// At the end of a frame: every object goes and the pending scene becomes active.
		internal static void EndFrame()
		{
			if (pending == null)
				return;
			active = new Scene { name = build[pending.Value], buildIndex = pending.Value };
			pending = null;
			Engine.objects.Clear();
			Console.WriteLine("scene " + active.name);
			sceneLoaded(active);
		}
	}
}
