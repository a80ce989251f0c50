/*
 * Keeps this object visible only while the player is not logged in to FaceBookManager. It checks
 * at Start and again on each CompleteAuthorization, and removes that handler on destroy.
 */
using Assets.Scripts.Server;
using UnityEngine;

namespace Assets.Scripts.UI.Buttons
{
    public class UIPulsarBtn : MonoBehaviour
    {
        private void Start()
        {
            Singleton<FaceBookManager>.Instance.CompleteAuthorization += ChangeStateAuthorization;
            gameObject.SetActive(!Singleton<FaceBookManager>.Instance.IsLogin());
        }

        private void ChangeStateAuthorization()
        {
            gameObject.SetActive(!Singleton<FaceBookManager>.Instance.IsLogin());
        }

        private void OnDestroy()
        {
            if (Singleton<FaceBookManager>.Instance != null)
            {
                Singleton<FaceBookManager>.Instance.CompleteAuthorization -= ChangeStateAuthorization;
            }
        }
    }
}
