// The start: does the host's part (build list, scene builders, frames) and runs the game from
// build index 0 until the Menu is active.
using System;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The phone keeps the game's data between starts.
            Host.Start(restart: true);
            bool menu = EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == "Menu", 120f);
            if (!menu)
            {
                Console.WriteLine("The Menu never became active.");
                return 1;
            }
            EngineHost.Run(3f);
            Console.WriteLine("Menu is active. Scenes: " + string.Join(", ", EngineHost.ActivatedScenes));
            return 0;
        }
    }
}
