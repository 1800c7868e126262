// Stand-in for Photon PUN (a game server): an offline room where this client is the master, so an RPC runs its [PunRPC] method here and PhotonNetwork.Destroy destroys the object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        /// <summary>The object's PhotonView; one is added where the object has none.</summary>
        public PhotonView photonView { get { return GetComponent<PhotonView>() ?? gameObject.AddComponent<PhotonView>(); } }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { MasterClient }

public class PhotonView : Component
{
    /// <summary>Runs the [PunRPC] method of that name on this object's scripts: the target is this client.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour script in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
            for (Type t = script.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetCustomAttribute<PunRPC>() != null && x.GetParameters().Length == parameters.Length);
                if (m == null) continue;
                found = true;
                try { m.Invoke(script, parameters); }
                catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
                break;
            }
        if (!found) Debug.LogError("PhotonView of " + gameObject.name + " has no method \"" + methodName + "\" marked with [PunRPC]");
    }
}

public static class PhotonNetwork
{
    public static bool isMasterClient { get { return true; } }
    public static void Destroy(GameObject targetGo) { UnityEngine.Object.Destroy(targetGo); }
}

/// <summary>The values a networked script sends (writing) or receives, in order.</summary>
public class PhotonStream
{
    readonly Queue<object> values;
    public bool isWriting { get; private set; }
    public PhotonStream(bool write, object[] incomingData)
    {
        isWriting = write;
        values = new Queue<object>(incomingData ?? new object[0]);
    }
    public void SendNext(object obj) { values.Enqueue(obj); }
    public object ReceiveNext() { return values.Dequeue(); }
}

public struct PhotonMessageInfo { }
