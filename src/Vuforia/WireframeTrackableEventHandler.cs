/*
 * Shows or hides a tracked target's content as tracking changes. Start registers this handler with
 * the TrackableBehaviour on the same object. After that, each status change switches every
 * renderer, collider and WireframeBehaviour under the object on or off together. DETECTED and
 * TRACKED count as found, and every other status counts as lost.
 */
using UnityEngine;

namespace Vuforia
{
    public class WireframeTrackableEventHandler : MonoBehaviour,
                                                  ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES

        /// <summary>
        /// Stays null when the object has no TrackableBehaviour; the handler then never registers
        /// and receives no callbacks.
        /// </summary>
        private TrackableBehaviour mTrackableBehaviour;

        #endregion // PRIVATE_MEMBER_VARIABLES

        #region UNITY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Registration is the only way state changes arrive, so an object without a trackable
            // never toggles its children.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        #endregion // UNITY_MONOBEHAVIOUR_METHODS

        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // Any status other than these two takes the lost path and hides the content.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }

        #endregion // PUBLIC_METHODS

        #region PRIVATE_METHODS


        private void OnTrackingFound()
        {
            // The true argument also collects components on inactive children, so they are already
            // enabled when those children are activated later.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeBehaviour  = GetComponentsInChildren<WireframeBehaviour>(true);

            // Enable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = true;
            }

            // Enable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = true;
            }

            // Wireframe drawing is switched together with the renderers, so it is visible only
            // while the target is found.
            foreach (WireframeBehaviour behaviour in wireframeBehaviour)
            {
                behaviour.enabled = true;
            }

            // Safe to read here because this method only runs from a callback, and callbacks
            // arrive only after a trackable was found and registered in Start.
            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }


        /// <summary>
        /// Mirrors OnTrackingFound on the same three component sets, so found and lost always leave
        /// them in matching states.
        /// </summary>
        private void OnTrackingLost()
        {
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeBehaviour  = GetComponentsInChildren<WireframeBehaviour>(true);
			
			// Disable rendering:
            foreach (Renderer component in rendererComponents)
            {
                component.enabled = false;
            }
			
			// Disable colliders:
            foreach (Collider component in colliderComponents)
            {
                component.enabled = false;
            }

            foreach (WireframeBehaviour behaviour in wireframeBehaviour)
            {
                behaviour.enabled = false;
            }

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }

        #endregion // PRIVATE_METHODS
    }
}
