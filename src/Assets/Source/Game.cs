using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Source
{
    public class Game : MonoBehaviour
    {
        /// <summary>
        /// Static so other scripts read the clock and score without a reference; static values keep
        /// their contents across scene loads, so Start sets both anew for each game.
        /// </summary>
        public static int Timer = 0;
        public int StartTimeInSeconds;
        public static int Score = 0;
        public static int WinScore = 2000;
        private float timer;
        private void Start()
        {
            Timer = StartTimeInSeconds;
            Score = 0;
        }
        private void Update()
        {
            timer += Time.deltaTime;
            if(timer > 1)
            {
                // Subtracting instead of zeroing carries the leftover fraction into the next
                // second.
                timer -= 1;
                if(Timer > 0)
                {
                    Timer--;
                }
                // Timer stays at 0, so EndGame runs again on every later second.
                if(Timer == 0)
                {
                    EndGame();
                }
            }
        }
        void EndGame()
        {
            
        }
        public void GoToGame()
        {
            SceneManager.LoadScene("Game");
        }
        public void Quit()
        {
            Application.Quit();
        }
    }
}
