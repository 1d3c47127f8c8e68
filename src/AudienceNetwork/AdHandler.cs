/*
 * Lets code on other threads hand work to Unity's main thread: executeOnMainThread queues actions,
 * and each Update runs and drains them in order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AudienceNetwork {
    public class AdHandler : MonoBehaviour
    {
        static readonly Queue<Action> executeOnMainThreadQueue = new Queue<Action>();

        public void executeOnMainThread(Action action)
        {
            executeOnMainThreadQueue.Enqueue(action);
        }

        void Update()
        {
            while(executeOnMainThreadQueue.Count > 0) {
                executeOnMainThreadQueue.Dequeue()();
            }
        }

        public void removeFromParent () {
            Destroy(this);
        }
    }
}
