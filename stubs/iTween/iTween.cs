// Stand-in for the iTween plug-in: ValueTo sends the "onupdate" message with each value from "from"
// to "to" over "time" seconds (after "delay"), advancing with the stand-in engine's frames.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
    public static void ValueTo(GameObject target, Hashtable args)
    {
        float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
        float time = Convert.ToSingle(args["time"]), delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0;
        string onupdate = (string)args["onupdate"];
        float elapsed = -delay;
        PlayerLoop.updaters.Add(() =>
        {
            if (!target) return false;
            elapsed += Time.deltaTime;
            if (elapsed < 0) return true;
            float k = time <= 0 ? 1 : Math.Min(1, elapsed / time);
            target.SendMessage(onupdate, from + (to - from) * k);
            return k < 1;
        });
    }
}
