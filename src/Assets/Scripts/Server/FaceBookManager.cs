/*
 * Wraps the Facebook SDK for the app. Init starts or reuses the SDK and raises CompleteActivation,
 * Login asks for read permissions, and the auth callback stores the user id, links the token to a
 * GameSparks account and raises CompleteAuthorization. Sharing posts a feed story when the user is
 * logged in and otherwise only starts a login, while inviting opens an app request dialog. The
 * hide callback pauses game time while the Facebook UI hides the game.
 */
using GameSparks.Api.Runtime;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using GameSparks;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using UnityEngine;
using ILoginResult = Facebook.Unity.ILoginResult;

namespace Assets.Scripts.Server
{
    public class FaceBookManager : Singleton<FaceBookManager>
    {
        private static Action<AuthenticationResponse> _authenticationCallback;

        public void Init()
        {
            // FB.Init is asynchronous, so activation happens later in InitCallback. An SDK that is
            // already initialized is activated at once.
            if (!FB.IsInitialized)
                FB.Init(InitCallback, OnHideUnity);
            else
            {
                FB.ActivateApp();
                OnCompleteActivation();
            }
        }

        /// <summary>
        /// Set only by a successful login callback; it stays null before that.
        /// </summary>
        public string UserID { get; private set; }

        /// <summary>
        /// Allow to use existing facebook login in our game.
        /// </summary>
        public event Action CompleteAuthorization;

        /// <summary>
        /// Mobile analytics allow to use basic FaceBook module.
        /// </summary>
        public event Action CompleteActivation;

        public void Login()
        {
            var perms = new List<string>
            {
                "email",
                "user_friends",
                "public_profile"
            };

            // The login outcome arrives in AuthCallback.
            FB.LogInWithReadPermissions(perms, AuthCallback);
        }

        public bool IsLogin()
        {
            return FB.IsLoggedIn;
        }

        public void ShareWithFriend()
        {
            // Without a login the share is not queued: Login runs, and the user must share again
            // afterwards.
            if (IsLogin())
            {
                FB.FeedShare(
                    string.Empty,
                    new Uri("https://play.google.com/store/apps/details?id=com.talroNex.Chess"),
                    "Play with me in this game!",
                    "I`m playing Chessmaster game",
                    string.Empty,
                    new Uri("https://images.example/share/512.png"),
                    string.Empty);
            }
            else
            {
                Login();
            }
        }
        /// <summary>
        /// Same rule as ShareWithFriend: with no login, only a login is started.
        /// </summary>
        public void ShareScoreWithFriend(int Score)
        {
            if (IsLogin())
            {
                // The score is concatenated into the link name, so a score of 42 gives "My Score
                // is 42!".
                FB.FeedShare(
                    string.Empty,
                    new Uri("https://play.google.com/store/apps/details?id=com.talroNex.Chess"),
                    "My Score is " + Score + "!",
                    "I`m win Chessmaster game",
                    string.Empty,
                    new Uri("https://images.example/share/512.png"),
                    string.Empty);
            }
            else
            {
                Login();
            }
        }

        public void InviteFriends()
        {
            // The null arguments leave recipients, filters, exclusions and maximum count unset, so
            // no recipients are preselected.
            FB.AppRequest(
                "You are invited to take part in a wondrous game ChessMastre! Download it for FREE today and join your friends!",
                null,
                null,
                null,
                null,
                string.Empty,
                "Invite your friend to join you");
        }

        void OnCompleteAuthorization()
        {
            var handler = CompleteAuthorization;
            if (handler != null) handler();
        }

        private void OnCompleteActivation()
        {
            var handler = CompleteActivation;
            if (handler != null) handler();
        }

        void InitCallback()
        {
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
                OnCompleteActivation();
            }
            else
            {
                // When initialization did not succeed, a login is attempted instead of activation,
                // and CompleteActivation is not raised.
                Login();
            }
        }

        void OnHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                // A timeScale of 0 freezes scaled time, including WaitForSeconds, while the
                // Facebook UI covers the game. Resuming always writes 1, which discards any other
                // scale set before.
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }

        void AuthCallback(ILoginResult result)
        {
            if (FB.IsLoggedIn)
            {
                var aToken = AccessToken.CurrentAccessToken;
                UserID = aToken.UserId;
                // The GameSparks request runs asynchronously, and its response only logs success
                // or failure.
                new FacebookConnectRequest()
                    .SetAccessToken(aToken.TokenString)
                    .Send((response) =>
                    {
                        if (response.HasErrors)
                        {
                            Debug.Log("Something failed wneh connectiong with FaceBook!");
                        }
                        else
                        {
                            Debug.Log("GameSparck FaceBook login Successful!");
                        }
                    });
                // This is raised right after the request is sent, so handlers cannot assume the
                // GameSparks link has completed or succeeded.
                OnCompleteAuthorization();
                foreach (string perm in aToken.Permissions)
                {
                    Debug.Log(perm);
                }
                Debug.Log(aToken.UserId);

            }
            else
            {
                // Any result without a logged-in user, including an error, takes this branch and
                // raises no event.
                Debug.Log("User cancelled login");
            }
        }
    }
}
