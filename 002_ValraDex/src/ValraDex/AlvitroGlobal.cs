/*
 * Persistent object that plays an intro video while scene 0 loads in the background, and activates
 * that scene only once the load has reached 90% and the video has ended. Awake destroys this
 * instance when more than one "alvitro"-tagged object exists; otherwise it keeps it across loads
 * and subscribes to scene changes. Start picks and plays the clip and starts the load. When the
 * active scene changes, a name in mainSceneNames shows the SDK UI and logs in if needed, any other
 * name hides it, and an empty list shows it everywhere. Optional file logging appends each Unity
 * log message to a file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ValraDex {
	public class AlvitroGlobal : MonoBehaviour {
		public static AlvitroGlobal _alvitroGlobal;

		public ValraDexUIRoot valraDexUI;
        public List<VideoClip> videoClips;
        public VideoPlayer _mIntroPlayer;
		/// <summary>
		/// Set by the video's end event and read by the load coroutine, so either side may be the
		/// one that allows activation.
		/// </summary>
		public bool _videoPlayEnd = false;
		public string[] mainSceneNames;

		[HideInInspector]
		public int IconAnchor;
		[HideInInspector]
		public int IconType;
		[HideInInspector]
		public Vector2 IconLocation;
		[HideInInspector]
		public Vector2 IconSize;
		[HideInInspector]
		public float IconInterval;

        /// <summary>
        /// File logging stays off while this is false, because Awake calls InitLog only when it is
        /// true.
        /// </summary>
        private bool saveLog = false; 
        private string logPath;

		/// <summary>
		/// The duplicate check comes first, so an instance that is then destroyed neither takes the
		/// static reference nor listens to scene changes.
		/// </summary>
		public void Awake() {
            GameObject[] taggedObjects = GameObject.FindGameObjectsWithTag("alvitro");
            // The count includes this object, so it must carry the "alvitro" tag. A second tagged
            // object makes this one destroy itself.
            if (taggedObjects.Length > 1) {
                Destroy(this.gameObject);
                return;
            } else {
                DontDestroyOnLoad(this.gameObject);
            }
			_alvitroGlobal = this;
			valraDexUI.ShowSDKUI(false);
            SceneManager.activeSceneChanged += ChangedActiveScene;
			if (saveLog) {
				InitLog();
			}
		}

		void Start() {
            InitIntroPlayer();
            _mIntroPlayer.Play();
			PreLoadScene();
		}

        private void InitIntroPlayer() {
            Debug.Log(Screen.orientation);
            // Landscape uses the first clip and portrait the second, so videoClips needs at least
            // two entries. Other orientations, such as PortraitUpsideDown, keep whatever clip was
            // already assigned.
            if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
                _mIntroPlayer.clip = videoClips[0];
                float width = Screen.width;
                float height = Screen.height;
                float screenRatio = width / height;
                // Example: a 2340×1080 screen has a ratio of about 2.17, above 16/9 (about 1.78),
                // so the video fits horizontally. A 1024×768 screen (about 1.33) fits vertically.
                if (screenRatio > 16f / 9f) {
                    _mIntroPlayer.aspectRatio = VideoAspectRatio.FitHorizontally;
                } else {
                    _mIntroPlayer.aspectRatio = VideoAspectRatio.FitVertically;
                }
            } else if(Screen.orientation == ScreenOrientation.Portrait) {
                _mIntroPlayer.clip = videoClips[1];
                _mIntroPlayer.aspectRatio = VideoAspectRatio.FitHorizontally;
            }
            _mIntroPlayer.loopPointReached += IntroVideoPlayEnd;
        }

        AsyncOperation async;
        private void IntroVideoPlayEnd(VideoPlayer vp) {
            _videoPlayEnd = true;
            // Handles a load that reached 90% before the video ended, and the coroutine handles
            // the opposite order. Unity holds progress at 0.9 while allowSceneActivation is false.
            if (async != null && !async.isDone && async.progress >= 0.9f) {
                async.allowSceneActivation = true;
            }
            
        }
        
        private void PreLoadScene() {
            StartCoroutine(LoadSceneAsync());
        }

        IEnumerator LoadSceneAsync() {
            // Loads build index 0, which is the scene entered after the intro.
            async = SceneManager.LoadSceneAsync(0);
            async.allowSceneActivation = false;//禁止加载完毕后立即调度
            while (!async.isDone) {               //判断场景加载完毕没有
                if (async.progress >= 0.9f && _videoPlayEnd) {
                    async.allowSceneActivation = true;
                }
                // Checking once per frame lets activation start as soon as both conditions hold.
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();
        }

		/// <summary>
		/// Requires an instance to have run Awake, because _alvitroGlobal is read without a check.
		/// </summary>
		public static void ShowSDKUI(bool bShow) {
			Debug.Log("ShowSDKUI " + bShow);
			_alvitroGlobal.valraDexUI.ShowSDKUI(bShow);
		}

        private void ChangedActiveScene(Scene current, Scene next) {
            string currentName = current.name;
            string nextName = next.name;
			if (mainSceneNames.Length == 0) {
				valraDexUI.ShowSDKUI(true);
				return;
			}
			// The match is exact and checks only the scene being entered.
			if (mainSceneNames.ToList().IndexOf(nextName) < 0) {
				valraDexUI.ShowSDKUI(false);
			} else {
				valraDexUI.ShowSDKUI(true);
				if (!AlvitroHelper.IsLogged) {
					AlvitroHelper.Login();
				}
			}
        }

		void InitLog() {
			// Each session deletes the previous file, so the file holds only the current run.
			logPath = Application.persistentDataPath + "/outLog.txt";
			if (File.Exists(logPath)) {
				File.Delete(logPath);
			}
			Application.logMessageReceived += HandleLog;
		}

		void HandleLog(string logString, string stackTrace, LogType type) {
			// The file is opened and closed for every message. Only the message text is written,
			// without its type or stack trace.
			using (StreamWriter writer = new StreamWriter(logPath, true, Encoding.UTF8)) {
				writer.WriteLine("ValraDex: " + logString);
			}
		}
	}
}
