// Part of the stand-in of the Unity engine, and no Unity class: the host's loop, one frame a call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public static class Host
{
    internal class Repeat
    {
        public MonoBehaviour behaviour;
        public string method;
        public double due, rate;
    }

    internal static List<Repeat> repeats = new List<Repeat>();
    internal static double now;
    static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();

    public static void Frame(float dt)
    {
        Time.deltaTime = dt;
        var live = GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in live)
            if (b && b.enabled && started.Add(b)) b.Message("Start");
        foreach (var b in live)
            if (b && b.enabled && started.Contains(b)) b.Message("Update");
        foreach (var r in repeats.ToArray())
        {
            if (!r.behaviour) repeats.Remove(r);
            else if (r.due <= now + 1e-3)
            {
                r.due += r.rate;
                r.behaviour.Message(r.method);
            }
        }
        foreach (var g in GameObject.scene)
        {
            var body = g.GetComponent<Rigidbody>();
            if (body != null && !body.isKinematic) g.transform.position += body.velocity * dt;
            var agent = g.GetComponent<NavMeshAgent>();
            if (agent != null && agent.enabled)
            {
                var way = agent.destination - g.transform.position;
                // Agents here glide in a straight line to the destination at 3.5 units a second,
                // through anything, while Unity's agents follow a NavMesh path with acceleration.
                g.transform.position += way.magnitude <= 3.5f * dt ? way : way * (3.5f * dt / way.magnitude);
            }
        }
        Input.leftDown = false;
        now += dt;
    }
}
