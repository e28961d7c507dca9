/*
 * Shows one of four player ranks in the attached tk2d text mesh, fetched through DallenexClientAPI
 * requests. Start first checks a static TTL cache that all displays share, keyed by the rank
 * type's name. On a miss it starts a dot animation and sends the matching request, and the
 * callback stops the dots and writes either the rank or "--". Callbacks that arrive while the
 * display is disabled are ignored through isAlive, and OnEnable reruns Start after a disable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;
using ZenroRa;
using UnityEngine;

[RequireComponent(typeof(tk2dTextMesh))]
public class DallenexRankDisplay : MonoBehaviour {
    /// <summary>
    /// Lifetime given to each cached rank entry.
    /// </summary>
    private const double CACHE_TTL = 200;    
    
    public enum RankType {
        Progress,
        ProgressFriends,
        LeaderBoard,
        LeaderBoardFriends
    }
    public RankType rankType;

    /// <summary>
    /// Starts true so the first OnEnable, which runs before Start, does not call Start a second
    /// time.
    /// </summary>
    private bool isAlive = true;

    /// <summary>
    /// Static, so a rank fetched by one display serves every display of the same type until the
    /// entry expires.
    /// </summary>
    private static TTLCollection<DefaultedPlayerPrefInt> cache = new TTLCollection<DefaultedPlayerPrefInt>(true);

    public tk2dTextMesh textMesh {
        get {
            return gameObject.GetComponent<tk2dTextMesh>();
        }
    }

    void OnEnable() {
        // A result that came while the display was disabled was dropped, so a re-enabled display
        // shows the cached rank or asks again.
        bool wasDisabled = !isAlive;
        isAlive = true;
        if( wasDisabled ) {
            Start();
        }
    }

    void OnDisable() {
        isAlive = false;
    }

    void Start() {
        // Keyed by the enum name, e.g. "LeaderBoard".
        TTLData<DefaultedPlayerPrefInt> cacheEntry = cache.Get(rankType.ToString());
        if( cacheEntry != null ) {
            // A cache hit shows the stored rank and returns without starting the dots or sending a
            // request.
            textMesh.text = cacheEntry.data.current.ThousandSeparate();
            textMesh.Commit();
            return;
        }
        // The dots start before the branch. For the friends types with no Facebook login no
        // request is sent, so the dots stop and "--" shows at once.
        StartCoroutine("UpdateText");
        if( rankType == RankType.Progress ) {
            // Sends the local user's experience with the request.
            DallenexClientAPI.instance.HandleRequest<ProgressRankRequest, ProgressRankRequestResult>(
                new ProgressRankRequest( DallenexClientAPI.instance.userManager.localUser.progress.exp ),
                (request, result, state) => {
                    if(!isAlive) {
                        return;
                    }
                    StopCoroutine("UpdateText");
                    // A rank of 0 counts as no rank, so it shows "--" and is not cached, just like
                    // a failed request.
                    if( state.result == RequestState.Result.SUCCESS && result.rank != 0 ) {
                        textMesh.text = result.rank.ThousandSeparate();

                        // The pref key is "cachedRankData" plus the type, e.g.
                        // "cachedRankDataProgress", with the rank as its default.
                        DefaultedPlayerPrefInt cachedRank = new DefaultedPlayerPrefInt("cachedRankData"+rankType, result.rank);
                        cachedRank.current = result.rank;
                        cache.Set(rankType.ToString(), new TTLData<DefaultedPlayerPrefInt>(cachedRank, CACHE_TTL));
                    }else{
                        textMesh.text = "--";
                    }                    
                    textMesh.Commit();
                }
            );
        }else if( rankType == RankType.ProgressFriends ) {
            // Needs both a Facebook login and a stored Facebook ID for the local user.
            if( FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(DallenexClientAPI.instance.userManager.localUser.facebookID) ) {
                // Collects the ID of every known Facebook friend to send along.
                List<string> friendsList = new List<string>();
                foreach(FacebookWrapper.Friend f in FacebookWrapper.friends) {
                    friendsList.Add(f.id);
                }
                DallenexClientAPI.instance.HandleRequest<FacebookProgressRankRequest, FacebookProgressRankRequestResult>(
                    new FacebookProgressRankRequest( friendsList, DallenexClientAPI.instance.userManager.localUser.progress.exp ),
                    (request, result, state) => {
                        if(!isAlive) {
                            return;
                        }
                        StopCoroutine("UpdateText");
                        if( state.result == RequestState.Result.SUCCESS && result.rank != 0 ) {
                            textMesh.text = result.rank.ThousandSeparate();

                            DefaultedPlayerPrefInt cachedRank = new DefaultedPlayerPrefInt("cachedRankData"+rankType, result.rank);
                            cachedRank.current = result.rank;
                            cache.Set(rankType.ToString(), new TTLData<DefaultedPlayerPrefInt>(cachedRank, CACHE_TTL));
                        }else{
                            textMesh.text = "--";
                        }                        
                        textMesh.Commit();
                    }
                );
            }else{
                StopCoroutine("UpdateText");
                textMesh.text = "--";
                textMesh.Commit();
            }
        }else if( rankType == RankType.LeaderBoard ) {
            // The global leaderboard request takes no arguments.
            DallenexClientAPI.instance.HandleRequest<LeaderboardRankRequest, LeaderboardRankRequestResult>(
                new LeaderboardRankRequest(),
                (request, result, state) => {
                    if(!isAlive) {
                        return;
                    }
                    StopCoroutine("UpdateText");
                    if( state.result == RequestState.Result.SUCCESS && result.rank != 0 ) {
                        textMesh.text = result.rank.ThousandSeparate();

                        DefaultedPlayerPrefInt cachedRank = new DefaultedPlayerPrefInt("cachedRankData"+rankType, result.rank);
                        cachedRank.current = result.rank;
                        cache.Set(rankType.ToString(), new TTLData<DefaultedPlayerPrefInt>(cachedRank, CACHE_TTL));
                    }else{
                        textMesh.text = "--";
                    }                    
                    textMesh.Commit();
                }
            );
        }else if( rankType == RankType.LeaderBoardFriends ) {
            if( FacebookWrapper.IsLoggedIn() && !string.IsNullOrEmpty(DallenexClientAPI.instance.userManager.localUser.facebookID) ) {
                List<string> friendsList = new List<string>();
                foreach(FacebookWrapper.Friend f in FacebookWrapper.friends) {
                    friendsList.Add(f.id);
                }
                // Sends only the friend IDs, while the progress variant also sends experience.
                DallenexClientAPI.instance.HandleRequest<FacebookLeaderboardRankRequest, FacebookLeaderboardRankRequestResult>(
                    new FacebookLeaderboardRankRequest( friendsList ),
                    (request, result, state) => {
                        if(!isAlive) {
                            return;
                        }
                        StopCoroutine("UpdateText");
                        if( state.result == RequestState.Result.SUCCESS && result.rank != 0 ) {
                            textMesh.text = result.rank.ThousandSeparate();

                            DefaultedPlayerPrefInt cachedRank = new DefaultedPlayerPrefInt("cachedRankData"+rankType, result.rank);
                            cachedRank.current = result.rank;
                            cache.Set(rankType.ToString(), new TTLData<DefaultedPlayerPrefInt>(cachedRank, CACHE_TTL));
                        }else{
                            textMesh.text = "--";
                        }                        
                        textMesh.Commit();                        
                    }
                );
            }else{
                StopCoroutine("UpdateText");
                textMesh.text = "--";
                textMesh.Commit();
            }
        }
    }

    /// <summary>
    /// Cycles ".", "..", "..." once a second: length 1 becomes "..", length 2 becomes "...",
    /// anything else goes back to "."; it loops until stopped.
    /// </summary>
    private IEnumerator UpdateText() {
        textMesh.text = ".";
        textMesh.Commit();
        while( true ) {
            yield return new WaitForSeconds(1.0f);
            textMesh.text = textMesh.text.Length == 1 ? ".." : textMesh.text.Length == 2 ? "..." : ".";
            textMesh.Commit();
        }
    }
}
