/*
 * Defines the JsonUtility-serializable shapes of SDK messages: a generic event wrapper, a result
 * object with error codes, an event code, the auth result and user info.
 */
using System;
using UnityEngine;

namespace ValraDex {

    [Serializable]
    public class AlvitroEvent<T>
    {
        public T data;

        public static AlvitroEvent<T> CreateFromJson(string jsonStr)
        {
            return JsonUtility.FromJson<AlvitroEvent<T>>(jsonStr);
        }
    }

    [Serializable]
    public class AlvitroObject<T>
    {
        public const int NO_ERR = 0;

        public const int ERR_LOGIN_FAILED = 1001;
        public const int ERR_LOGIN_CANCELED = 1002;

        public const int ERR_EXCEPTION = 10000;
        public const int ERR_UNKNOWN = 10001;

        /// <summary>
        /// Defaults to -1, so JSON that omits errCode makes Success return false.
        /// </summary>
        public int errCode = -1;
        public string errMsg;
        public T content;

        public static AlvitroObject<T> CreateFromJson(string jsonStr)
        {
            return JsonUtility.FromJson<AlvitroObject<T>>(jsonStr);
        }

        /// <summary>
        /// Success compares errCode against NO_ERR (0) only; any other code, including the listed
        /// failures, counts as failure.
        /// </summary>
        public bool Success()
        {
            return errCode == NO_ERR;
        }
    }

    [Serializable]
    public class AlvitroEventCode
    {
        /// <summary>
        /// Code value 100 marks an in-app purchase check carrying an auth result.
        /// </summary>
        public const int EVENT_CHECK_IAP = 100;

        public int code;

        public static AlvitroEventCode CreateFromJson(string jsonStr)
        {
            return JsonUtility.FromJson<AlvitroEventCode>(jsonStr);
        }
    }

    [Serializable]
    public class AlvitroAuthResult
    {
        /// <summary>
        /// Starts at -1. Only 0 counts as premium, so 1 or a missing field gives false.
        /// </summary>
        public int result = -1;

        public static AlvitroAuthResult CreateFromJson(string jsonStr)
        {
            return JsonUtility.FromJson<AlvitroAuthResult>(jsonStr);
        }
 
        public bool IsPremium()
        {
            if (result == 0)
            {
                return true;
            }

            return false;
        }
    }

    [Serializable]
    public class AlvitroUser
    {
        public int id;
        public int gender;
        public int type;
        public string name;
    }
}
