/*
 * Base for scenes. Start registers the scene with NavigationService and adds its BackButtonActions
 * to the shared Escape handler; navigating to a scene shows the banner ad.
 */
using Assets.Scripts.Advertising;
using Assets.Scripts.Navigation;
using Assets.Scripts.Navigation.Scenes;
using UnityEngine;

abstract class BaseScene : MonoBehaviour
{
    public abstract Assets.Scripts.Navigation.Scenes.SceneType SceneType { get; }

    protected abstract void BackButtonActions();

    public virtual void Start()
    {
        NavigationService.SetCurrentScene(this);
        BackButtonManager.Instance.BackButtonAction += BackButtonActions;
    }

    public abstract void OnNavigatedFrom();

    public virtual void OnNavigatedTo(NavigationArgs args)
    {
        AdvertisingCallBack.Instance.ShowBanner();
    }
}
