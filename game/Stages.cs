/*
 * Builds the ordered list of playable stages. The list starts with a tutorial stage and then runs
 * through a fixed progression of tiers, and each stage carries a name, a prize, platform
 * achievement and leaderboard IDs, an optional star requirement and an enemy roster.
 * InstantiateAndGetStages creates every stage fresh on each call and calls LoadPersistedData on
 * it. It sets each stage's lock from StageIsLocked, which looks at the stage pushed just before
 * it, so the push order is what defines the unlock chain. Prizes are doubled on Sundays and then
 * cut to a fifth for any stage already marked completed. The two static star totals are reset at
 * the start of every build, and Start only looks up the GameVars component in the scene.
 */
using System;
using UnityEngine;

[Serializable]
public class Stages : MonoBehaviour
{
    private DisplayScrollableStages displayStages;
    /// <summary>
    /// Assigned in Start from the scene object named GameVars, so it stays null until Unity has run
    /// Start on this component.
    /// </summary>
    private GameVars gameVars;

    /// <summary>
    /// Static, so one value is shared by every Stages instance and outlives any single build.
    /// InstantiateAndGetStages sets it back to zero at the start of each call, so any total held
    /// here only reflects what happened since the most recent rebuild.
    /// </summary>
    [NonSerialized]
    public static int totalStarsGot = 0;

    /// <summary>
    /// Follows the same rules as totalStarsGot: it is shared across instances and reset to zero
    /// whenever InstantiateAndGetStages starts building a new list.
    /// </summary>
    [NonSerialized]
    public static int totalStarsMissed = 0;

    /// <summary>
    /// Unity calls this once before the component's first frame. It needs an active object named
    /// exactly GameVars, carrying a GameVars component, to exist in the scene at that moment.
    /// GameObject.Find skips inactive objects and returns null when nothing matches, and the next
    /// line would then fail when it calls GetComponent on null.
    /// </summary>
    public virtual void Start()
    {
        GameObject gameVarsObj = GameObject.Find("GameVars");
        // GetComponent(Type) returns a Component, so an explicit cast is needed to store it as
        // GameVars. If the object has no such component the cast yields null rather than throwing.
        gameVars = (GameVars)gameVarsObj.GetComponent(typeof(GameVars));
    }

    /// <summary>
    /// Static, so callers can build the tutorial stage without an instance. InstantiateAndGetStages
    /// also uses it to fill slot 0 of the full list. Each call returns a new Stage, so changes to
    /// one returned object never affect another.
    /// </summary>
    public static Stage GetTutorialStage()
    {
        Stage stg = new Stage();
        stg.name = "TUTORIAL";
        // Set to 0 directly rather than from a list length. This matches the tutorial's position,
        // because InstantiateAndGetStages pushes it first, at index 0.
        stg.num = 0;
        stg.prize = 0;
        // Always unlocked and never passed through StageIsLocked, so the tutorial is open whatever
        // state saved progress is in.
        stg.locked = false;
        stg.isTutorial = true;
        // The stage's name and flags are assigned before this call and currentRound after it,
        // which is the same order used for every stage in the main list.
        stg.LoadPersistedData();
        // Assigned after LoadPersistedData and without reading a stored round, so the tutorial
        // starts at round 1 on every build. The other stages take their round from
        // GetStoredCurrentRound instead.
        stg.currentRound = 1;

        // enemyNames and enemyMaterials are parallel arrays: entry i of one belongs with entry i
        // of the other. Every push here is made in a name-then-number pair so the two stay the
        // same length. The tutorial gets one pair and every other stage gets three.
        stg.enemyNames.push("TRAINERS");
        stg.enemyMaterials.push(5);

        return stg;
    }

    /// <summary>
    /// Returns a new array of 39 Stage objects: the tutorial at index 0, then ROOKIE through INSANE
    /// XXI at indices 1 to 38. Each stage's num equals its index. Because every call builds new
    /// objects, the Sunday doubling and the completed-stage cut at the end apply once to fresh
    /// prizes and never stack across calls.
    /// </summary>
    public virtual UnityScript.Lang.Array InstantiateAndGetStages()
    {
        // Cleared before anything else so the shared static totals restart from zero on every
        // rebuild of the list.
        totalStarsGot = 0;
        totalStarsMissed = 0;

        // UnityScript.Lang.Array is untyped. Elements come back as object and must be cast to
        // Stage when read, as the final loop and StageIsLocked do.
        UnityScript.Lang.Array stages = new UnityScript.Lang.Array();

        // Pushed first so it sits at index 0. This makes stages.length equal 1 when ROOKIE reads
        // it for num.
        stages.push(GetTutorialStage());

        // The multiplier is decided once, from the device's local clock, at build time. Every
        // prize in this call then uses the same factor even if midnight passes during the build.
        int weekendMulti = 1;
        // Only Sunday sets the factor to 2; Saturday and every other day keep 1. For example,
        // ROOKIE's base 2100 becomes 4200 on a Sunday.
        if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
        {
            weekendMulti = 2;
        }

        // Every stage below follows the same order of steps. It sets name, num from the current
        // list length, prize and platform IDs, then locked, then calls LoadPersistedData and reads
        // back the stored round. It adds three enemy pairs, and only then is it pushed. Keeping
        // that order matters for num and for the lock chain.
        Stage stg_rookie = new Stage();
        stg_rookie.name = "ROOKIE";
        // Read before this stage is pushed, so num is the index the stage is about to take: here
        // 1, because only the tutorial is in the list.
        stg_rookie.num = stages.length;
        // Prize is the base value times the day factor. Here that is 2100 on most days and 4200 on
        // Sundays. If the stage later turns out to be completed, the final loop cuts it to 420 or
        // 840.
        stg_rookie.prize = weekendMulti * 2100;
        // Each platform gets its own achievement and leaderboard identifier strings. Only the
        // first stage of each tier, the ones without a numeral suffix, and INSANE XXI set
        // leaderboard IDs. The numbered follow-up stages set achievement IDs only.
        stg_rookie.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_ROOKIE";
        stg_rookie.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_ROOKIE";
        stg_rookie.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_ROOKIE";
        stg_rookie.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_ROOKIE";
        // Assigned directly instead of through StageIsLocked, so ROOKIE is open even when the
        // tutorial at index 0 is not completed. The unlock chain therefore starts at VETERAN.
        stg_rookie.locked = false;
        stg_rookie.LoadPersistedData();
        // Unlike the tutorial, each main stage resumes from the round returned by
        // GetStoredCurrentRound, read after LoadPersistedData has been called.
        stg_rookie.currentRound = stg_rookie.GetStoredCurrentRound();

        // Three name/number pairs are pushed in matching order, so names and numbers stay aligned
        // by index.
        stg_rookie.enemyNames.push("SPIDERS");
        stg_rookie.enemyMaterials.push(2);
        stg_rookie.enemyNames.push("RUMBLERS");
        stg_rookie.enemyMaterials.push(4);
        stg_rookie.enemyNames.push("CHEETAHS");
        stg_rookie.enemyMaterials.push(8);

        // Pushed only after its own lock was decided. From here on it is the last element, which
        // the next stage's StageIsLocked call reads.
        stages.push(stg_rookie);

        Stage stg_veteran = new Stage();
        stg_veteran.name = "VETERAN";
        stg_veteran.num = stages.length;
        stg_veteran.prize = weekendMulti * 2200;
        stg_veteran.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_VETERAN";
        stg_veteran.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_VETERAN";
        stg_veteran.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_VETERAN";
        stg_veteran.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_VETERAN";
        // Must run before this stage is pushed. StageIsLocked reads the last element of the list,
        // which at this point is ROOKIE, so VETERAN stays locked until ROOKIE is completed.
        // Pushing first would make the stage check itself.
        stg_veteran.locked = StageIsLocked(stages);
        stg_veteran.LoadPersistedData();
        stg_veteran.currentRound = stg_veteran.GetStoredCurrentRound();

        stg_veteran.enemyNames.push("STORMERS");
        stg_veteran.enemyMaterials.push(4);
        stg_veteran.enemyNames.push("ROACHES");
        stg_veteran.enemyMaterials.push(5);
        stg_veteran.enemyNames.push("JACKALS");
        stg_veteran.enemyMaterials.push(9);

        stages.push(stg_veteran);

        Stage stg_captain = new Stage();
        stg_captain.name = "CAPTAIN";
        // With tutorial, ROOKIE and VETERAN already pushed, the length is 3, so CAPTAIN gets num 3
        // and its lock depends on VETERAN's completed flag.
        stg_captain.num = stages.length;
        stg_captain.prize = weekendMulti * 2300;
        stg_captain.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_CAPTAIN";
        stg_captain.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_CAPTAIN";
        stg_captain.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_CAPTAIN";
        stg_captain.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_CAPTAIN";
        stg_captain.locked = StageIsLocked(stages);
        stg_captain.LoadPersistedData();
        stg_captain.currentRound = stg_captain.GetStoredCurrentRound();

        stg_captain.enemyNames.push("RATTLERS");
        stg_captain.enemyMaterials.push(3);
        stg_captain.enemyNames.push("BOXERS");
        stg_captain.enemyMaterials.push(7);
        stg_captain.enemyNames.push("MALLARDS");
        stg_captain.enemyMaterials.push(1);
        
        stages.push(stg_captain);

        Stage stg_allpro1 = new Stage();
        stg_allpro1.name = "ALL PRO";
        stg_allpro1.num = stages.length;
        // First stage of the ALL PRO tier. Its base prize of 3000 is higher than the CAPTAIN stage
        // before it, and it carries both achievement and leaderboard IDs.
        stg_allpro1.prize = weekendMulti * 3000;
        stg_allpro1.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_ALLPRO1";
        stg_allpro1.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_ALLPRO1";
        stg_allpro1.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_ALLPRO1";
        stg_allpro1.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_ALLPRO1";
        stg_allpro1.locked = StageIsLocked(stages);
        stg_allpro1.LoadPersistedData();
        stg_allpro1.currentRound = stg_allpro1.GetStoredCurrentRound();

        stg_allpro1.enemyNames.push("FINCHES");
        stg_allpro1.enemyMaterials.push(6);
        stg_allpro1.enemyNames.push("PYTHONS");
        stg_allpro1.enemyMaterials.push(8);
        stg_allpro1.enemyNames.push("IGUANAS");
        stg_allpro1.enemyMaterials.push(9);
        
        stages.push(stg_allpro1);

        Stage stg_allpro2 = new Stage();
        stg_allpro2.name = "ALL PRO II";
        stg_allpro2.num = stages.length;
        // The numbered follow-up stages of a tier set only the two achievement IDs. Their
        // leaderboard ID fields stay at whatever Stage gives them by default.
        stg_allpro2.prize = weekendMulti * 2400;
        stg_allpro2.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_ALLPRO2";
        stg_allpro2.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_ALLPRO2";
        stg_allpro2.locked = StageIsLocked(stages);
        stg_allpro2.LoadPersistedData();
        stg_allpro2.currentRound = stg_allpro2.GetStoredCurrentRound();
        // starReq is assigned only on some stages; where it is not set, the stage keeps the
        // default from Stage. The values assigned in this list rise steadily, from 1 here up to
        // 111 on INSANE XXI.
        stg_allpro2.starReq = 1;

        stg_allpro2.enemyNames.push("NEUTRONS");
        stg_allpro2.enemyMaterials.push(0);
        stg_allpro2.enemyNames.push("HOGS");
        stg_allpro2.enemyMaterials.push(2);
        stg_allpro2.enemyNames.push("WARBLERS");
        stg_allpro2.enemyMaterials.push(1);
        
        stages.push(stg_allpro2);

        Stage stg_allpro3 = new Stage();
        stg_allpro3.name = "ALL PRO III";
        stg_allpro3.num = stages.length;
        stg_allpro3.prize = weekendMulti * 2500;
        stg_allpro3.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_ALLPRO3";
        stg_allpro3.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_ALLPRO3";
        stg_allpro3.locked = StageIsLocked(stages);
        stg_allpro3.LoadPersistedData();
        stg_allpro3.currentRound = stg_allpro3.GetStoredCurrentRound();
        stg_allpro3.starReq = 3;

        stg_allpro3.enemyNames.push("TERRIERS");
        stg_allpro3.enemyMaterials.push(3);
        stg_allpro3.enemyNames.push("AKITAS");
        stg_allpro3.enemyMaterials.push(4);
        stg_allpro3.enemyNames.push("BOMBERS");
        stg_allpro3.enemyMaterials.push(5);
        
        stages.push(stg_allpro3);

        Stage stg_elite1 = new Stage();
        stg_elite1.name = "ELITE";
        stg_elite1.num = stages.length;
        // Each tier's first stage has a larger base prize than the numbered stages around it. Here
        // that is 3500, so 7000 on a Sunday, or 1400 once completed on a Sunday.
        stg_elite1.prize = weekendMulti * 3500;
        stg_elite1.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_ELITE1";
        stg_elite1.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_ELITE1";
        stg_elite1.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_ELITE1";
        stg_elite1.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_ELITE1";
        // As with every stage after ROOKIE, the lock depends only on whether the immediately
        // preceding stage is completed, here ALL PRO III. It does not depend on the stage's own
        // starReq.
        stg_elite1.locked = StageIsLocked(stages);
        stg_elite1.LoadPersistedData();
        stg_elite1.currentRound = stg_elite1.GetStoredCurrentRound();

        stg_elite1.enemyNames.push("WASPS");
        stg_elite1.enemyMaterials.push(6);
        stg_elite1.enemyNames.push("COYOTES");
        stg_elite1.enemyMaterials.push(7);
        stg_elite1.enemyNames.push("COBRAS");
        stg_elite1.enemyMaterials.push(8);
        
        stages.push(stg_elite1);

        Stage stg_elite2 = new Stage();
        stg_elite2.name = "ELITE II";
        stg_elite2.num = stages.length;
        stg_elite2.prize = weekendMulti * 2600;
        stg_elite2.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_ELITE2";
        stg_elite2.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_ELITE2";
        stg_elite2.locked = StageIsLocked(stages);
        stg_elite2.LoadPersistedData();
        stg_elite2.currentRound = stg_elite2.GetStoredCurrentRound();
        // Assigned after LoadPersistedData, so this fixed value is the one the stage ends up with
        // whatever that call set. The same holds on every stage that sets starReq.
        stg_elite2.starReq = 10;

        stg_elite2.enemyNames.push("HORNETS");
        stg_elite2.enemyMaterials.push(9);
        stg_elite2.enemyNames.push("DINOBIRDS");
        stg_elite2.enemyMaterials.push(0);
        stg_elite2.enemyNames.push("CRICKETS");
        stg_elite2.enemyMaterials.push(1);
        
        stages.push(stg_elite2);

        Stage stg_elite3 = new Stage();
        stg_elite3.name = "ELITE III";
        stg_elite3.num = stages.length;
        stg_elite3.prize = weekendMulti * 2700;
        stg_elite3.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_ELITE3";
        stg_elite3.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_ELITE3";
        stg_elite3.locked = StageIsLocked(stages);
        stg_elite3.LoadPersistedData();
        stg_elite3.currentRound = stg_elite3.GetStoredCurrentRound();

        stg_elite3.enemyNames.push("FIREBALLS");
        stg_elite3.enemyMaterials.push(2);
        stg_elite3.enemyNames.push("KANGAROOS");
        stg_elite3.enemyMaterials.push(3);
        stg_elite3.enemyNames.push("BLUECRABS");
        stg_elite3.enemyMaterials.push(4);
        
        stages.push(stg_elite3);

        Stage stg_superstar1 = new Stage();
        stg_superstar1.name = "SUPERSTAR";
        stg_superstar1.num = stages.length;
        // SUPERSTAR sits at index 10: the tutorial plus nine stages are in the list when its num
        // is read.
        stg_superstar1.prize = weekendMulti * 3500;
        stg_superstar1.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_SUPERSTAR1";
        stg_superstar1.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_SUPERSTAR1";
        stg_superstar1.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_SUPERSTAR1";
        stg_superstar1.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_SUPERSTAR1";
        stg_superstar1.locked = StageIsLocked(stages);
        stg_superstar1.LoadPersistedData();
        stg_superstar1.currentRound = stg_superstar1.GetStoredCurrentRound();

        stg_superstar1.enemyNames.push("CROCODILES");
        stg_superstar1.enemyMaterials.push(7);
        stg_superstar1.enemyNames.push("DINGOS");
        stg_superstar1.enemyMaterials.push(6);
        stg_superstar1.enemyNames.push("WOLVES");
        stg_superstar1.enemyMaterials.push(9);
        
        stages.push(stg_superstar1);

        Stage stg_superstar2 = new Stage();
        stg_superstar2.name = "SUPERSTAR II";
        stg_superstar2.num = stages.length;
        stg_superstar2.prize = weekendMulti * 2800;
        stg_superstar2.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_SUPERSTAR2";
        stg_superstar2.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_SUPERSTAR2";
        stg_superstar2.locked = StageIsLocked(stages);
        stg_superstar2.LoadPersistedData();
        stg_superstar2.currentRound = stg_superstar2.GetStoredCurrentRound();
        stg_superstar2.starReq = 14;

        stg_superstar2.enemyNames.push("KODIAKS");
        stg_superstar2.enemyMaterials.push(0);
        stg_superstar2.enemyNames.push("ELEPHANTS");
        stg_superstar2.enemyMaterials.push(6);
        stg_superstar2.enemyNames.push("SPANIELS");
        stg_superstar2.enemyMaterials.push(7);
        
        stages.push(stg_superstar2);

        Stage stg_superstar3 = new Stage();
        stg_superstar3.name = "SUPERSTAR III";
        stg_superstar3.num = stages.length;
        stg_superstar3.prize = weekendMulti * 2900;
        stg_superstar3.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_SUPERSTAR3";
        stg_superstar3.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_SUPERSTAR3";
        stg_superstar3.locked = StageIsLocked(stages);
        stg_superstar3.LoadPersistedData();
        stg_superstar3.currentRound = stg_superstar3.GetStoredCurrentRound();
        stg_superstar3.starReq = 21;

        stg_superstar3.enemyNames.push("SNAKES");
        stg_superstar3.enemyMaterials.push(5);
        stg_superstar3.enemyNames.push("FISHERS");
        stg_superstar3.enemyMaterials.push(6);
        stg_superstar3.enemyNames.push("WOMBATS");
        stg_superstar3.enemyMaterials.push(7);
        
        stages.push(stg_superstar3);

        Stage stg_legend1 = new Stage();
        stg_legend1.name = "LEGEND";
        stg_legend1.num = stages.length;
        // LEGEND is at index 13, and its lock is read from SUPERSTAR III at index 12.
        stg_legend1.prize = weekendMulti * 4000;
        stg_legend1.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_LEGEND1";
        stg_legend1.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_LEGEND1";
        stg_legend1.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_LEGEND1";
        stg_legend1.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_LEGEND1";
        stg_legend1.locked = StageIsLocked(stages);
        stg_legend1.LoadPersistedData();
        stg_legend1.currentRound = stg_legend1.GetStoredCurrentRound();

        stg_legend1.enemyNames.push("SHARKS");
        stg_legend1.enemyMaterials.push(8);
        stg_legend1.enemyNames.push("SNIPERS");
        stg_legend1.enemyMaterials.push(9);
        stg_legend1.enemyNames.push("PITBULLS");
        stg_legend1.enemyMaterials.push(5);
        
        stages.push(stg_legend1);

        Stage stg_legend2 = new Stage();
        stg_legend2.name = "LEGEND II";
        stg_legend2.num = stages.length;
        stg_legend2.prize = weekendMulti * 3000;
        stg_legend2.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_LEGEND2";
        stg_legend2.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_LEGEND2";
        stg_legend2.locked = StageIsLocked(stages);
        stg_legend2.LoadPersistedData();
        stg_legend2.currentRound = stg_legend2.GetStoredCurrentRound();

        stg_legend2.enemyNames.push("PEACOCKS");
        stg_legend2.enemyMaterials.push(6);
        stg_legend2.enemyNames.push("HOWLERS");
        stg_legend2.enemyMaterials.push(7);
        stg_legend2.enemyNames.push("GECKOS");
        stg_legend2.enemyMaterials.push(8);
        
        stages.push(stg_legend2);

        Stage stg_legend3 = new Stage();
        stg_legend3.name = "LEGEND III";
        stg_legend3.num = stages.length;
        stg_legend3.prize = weekendMulti * 2100;
        stg_legend3.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_LEGEND3";
        stg_legend3.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_LEGEND3";
        stg_legend3.locked = StageIsLocked(stages);
        stg_legend3.LoadPersistedData();
        stg_legend3.currentRound = stg_legend3.GetStoredCurrentRound();
        stg_legend3.starReq = 28;

        stg_legend3.enemyNames.push("PIRANHAS");
        stg_legend3.enemyMaterials.push(8);
        stg_legend3.enemyNames.push("SHEEPDOGS");
        stg_legend3.enemyMaterials.push(7);
        stg_legend3.enemyNames.push("BOOMERS");
        stg_legend3.enemyMaterials.push(0);
        
        stages.push(stg_legend3);

        Stage stg_hero1 = new Stage();
        stg_hero1.name = "HERO";
        stg_hero1.num = stages.length;
        // HERO uses a base of 4500, which becomes 9000 on Sunday and 900 or 1800 when completed.
        stg_hero1.prize = weekendMulti * 4500;
        stg_hero1.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_HERO1";
        stg_hero1.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_HERO1";
        stg_hero1.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_HERO1";
        stg_hero1.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_HERO1";
        stg_hero1.locked = StageIsLocked(stages);
        stg_hero1.LoadPersistedData();
        stg_hero1.currentRound = stg_hero1.GetStoredCurrentRound();

        stg_hero1.enemyNames.push("VIPERS");
        stg_hero1.enemyMaterials.push(8);
        stg_hero1.enemyNames.push("PARROTS");
        stg_hero1.enemyMaterials.push(9);
        stg_hero1.enemyNames.push("BLASTERS");
        stg_hero1.enemyMaterials.push(2);
        
        stages.push(stg_hero1);

        Stage stg_hero2 = new Stage();
        stg_hero2.name = "HERO II";
        stg_hero2.num = stages.length;
        stg_hero2.prize = weekendMulti * 3000;
        stg_hero2.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_HERO2";
        stg_hero2.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_HERO2";
        stg_hero2.locked = StageIsLocked(stages);
        stg_hero2.LoadPersistedData();
        stg_hero2.currentRound = stg_hero2.GetStoredCurrentRound();
        stg_hero2.starReq = 30;

        stg_hero2.enemyNames.push("DIVERS");
        stg_hero2.enemyMaterials.push(3);
        stg_hero2.enemyNames.push("BIGDOGS");
        stg_hero2.enemyMaterials.push(4);
        stg_hero2.enemyNames.push("TWEETERS");
        stg_hero2.enemyMaterials.push(5);
        
        stages.push(stg_hero2);

        Stage stg_hero3 = new Stage();
        stg_hero3.name = "HERO III";
        stg_hero3.num = stages.length;
        stg_hero3.prize = weekendMulti * 3100;
        stg_hero3.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_HERO3";
        stg_hero3.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_HERO3";
        stg_hero3.locked = StageIsLocked(stages);
        stg_hero3.LoadPersistedData();
        stg_hero3.currentRound = stg_hero3.GetStoredCurrentRound();
        stg_hero3.starReq = 32;

        stg_hero3.enemyNames.push("HUNTERS");
        stg_hero3.enemyMaterials.push(9);
        stg_hero3.enemyNames.push("RAPTORS");
        stg_hero3.enemyMaterials.push(8);
        stg_hero3.enemyNames.push("DRAGONS");
        stg_hero3.enemyMaterials.push(3);
        
        stages.push(stg_hero3);

        Stage stg_flawless1 = new Stage();
        stg_flawless1.name = "FLAWLESS";
        stg_flawless1.num = stages.length;
        // FLAWLESS is index 19 and carries leaderboard IDs like the other tier openers.
        stg_flawless1.prize = weekendMulti * 4500;
        stg_flawless1.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_FLAWLESS1";
        stg_flawless1.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_FLAWLESS1";
        stg_flawless1.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_FLAWLESS1";
        stg_flawless1.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_FLAWLESS1";
        stg_flawless1.locked = StageIsLocked(stages);
        stg_flawless1.LoadPersistedData();
        stg_flawless1.currentRound = stg_flawless1.GetStoredCurrentRound();

        stg_flawless1.enemyNames.push("PIRATES");
        stg_flawless1.enemyMaterials.push(9);
        stg_flawless1.enemyNames.push("HOUNDS");
        stg_flawless1.enemyMaterials.push(8);
        // Enemy names may repeat across stages, as SHARKS does here. Each stage holds its own
        // arrays, so a repeated name is simply another entry in that stage's list.
        stg_flawless1.enemyNames.push("SHARKS");
        stg_flawless1.enemyMaterials.push(3);
        
        stages.push(stg_flawless1);

        Stage stg_flawless2 = new Stage();
        stg_flawless2.name = "FLAWLESS II";
        stg_flawless2.num = stages.length;
        stg_flawless2.prize = weekendMulti * 2000;
        stg_flawless2.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_FLAWLESS2";
        stg_flawless2.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_FLAWLESS2";
        stg_flawless2.locked = StageIsLocked(stages);
        stg_flawless2.LoadPersistedData();
        stg_flawless2.currentRound = stg_flawless2.GetStoredCurrentRound();
        stg_flawless2.starReq = 36;

        stg_flawless2.enemyNames.push("VIPERS");
        stg_flawless2.enemyMaterials.push(1);
        stg_flawless2.enemyNames.push("SNAKES");
        stg_flawless2.enemyMaterials.push(2);
        stg_flawless2.enemyNames.push("SNAPPERS");
        stg_flawless2.enemyMaterials.push(3);
        
        stages.push(stg_flawless2);

        Stage stg_flawless3 = new Stage();
        stg_flawless3.name = "FLAWLESS III";
        stg_flawless3.num = stages.length;
        stg_flawless3.prize = weekendMulti * 3100;
        stg_flawless3.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_FLAWLESS3";
        stg_flawless3.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_FLAWLESS3";
        stg_flawless3.locked = StageIsLocked(stages);
        stg_flawless3.LoadPersistedData();
        stg_flawless3.currentRound = stg_flawless3.GetStoredCurrentRound();
        stg_flawless3.starReq = 39;

        stg_flawless3.enemyNames.push("HEROS");
        stg_flawless3.enemyMaterials.push(4);
        stg_flawless3.enemyNames.push("BOAS");
        stg_flawless3.enemyMaterials.push(5);
        stg_flawless3.enemyNames.push("CRUSHERS");
        stg_flawless3.enemyMaterials.push(6);
        
        stages.push(stg_flawless3);

        Stage stg_perfection1 = new Stage();
        stg_perfection1.name = "PERFECTION";
        stg_perfection1.num = stages.length;
        // PERFECTION opens the longest tier, seven stages at indices 22 to 28, with a base prize
        // of 5000.
        stg_perfection1.prize = weekendMulti * 5000;
        stg_perfection1.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_PERFECTION1";
        stg_perfection1.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_PERFECTION1";
        stg_perfection1.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_PERFECTION1";
        stg_perfection1.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_PERFECTION1";
        stg_perfection1.locked = StageIsLocked(stages);
        stg_perfection1.LoadPersistedData();
        stg_perfection1.currentRound = stg_perfection1.GetStoredCurrentRound();

        stg_perfection1.enemyNames.push("SHARKS");
        stg_perfection1.enemyMaterials.push(3);
        stg_perfection1.enemyNames.push("HUNTERS");
        stg_perfection1.enemyMaterials.push(2);
        stg_perfection1.enemyNames.push("CREEPS");
        stg_perfection1.enemyMaterials.push(1);
        
        stages.push(stg_perfection1);

        Stage stg_perfection2 = new Stage();
        stg_perfection2.name = "PERFECTION II";
        stg_perfection2.num = stages.length;
        stg_perfection2.prize = weekendMulti * 3500;
        stg_perfection2.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_PERFECTION2";
        stg_perfection2.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_PERFECTION2";
        stg_perfection2.locked = StageIsLocked(stages);
        stg_perfection2.LoadPersistedData();
        stg_perfection2.currentRound = stg_perfection2.GetStoredCurrentRound();
        stg_perfection2.starReq = 47;

        stg_perfection2.enemyNames.push("CROWS");
        stg_perfection2.enemyMaterials.push(0);
        stg_perfection2.enemyNames.push("SNIPERS");
        stg_perfection2.enemyMaterials.push(7);
        stg_perfection2.enemyNames.push("RAPTORS");
        stg_perfection2.enemyMaterials.push(9);
        
        stages.push(stg_perfection2);

        Stage stg_perfection3 = new Stage();
        stg_perfection3.name = "PERFECTION III";
        stg_perfection3.num = stages.length;
        stg_perfection3.prize = weekendMulti * 2600;
        stg_perfection3.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_PERFECTION3";
        stg_perfection3.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_PERFECTION3";
        stg_perfection3.locked = StageIsLocked(stages);
        stg_perfection3.LoadPersistedData();
        stg_perfection3.currentRound = stg_perfection3.GetStoredCurrentRound();

        stg_perfection3.enemyNames.push("STRIPERS");
        stg_perfection3.enemyMaterials.push(8);
        stg_perfection3.enemyNames.push("PYTHONS");
        stg_perfection3.enemyMaterials.push(4);
        stg_perfection3.enemyNames.push("KINGS");
        stg_perfection3.enemyMaterials.push(2);
        
        stages.push(stg_perfection3);

        Stage stg_perfection4 = new Stage();
        stg_perfection4.name = "PERFECTION IV";
        stg_perfection4.num = stages.length;
        stg_perfection4.prize = weekendMulti * 2800;
        stg_perfection4.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_PERFECTION4";
        stg_perfection4.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_PERFECTION4";
        stg_perfection4.locked = StageIsLocked(stages);
        stg_perfection4.LoadPersistedData();
        stg_perfection4.currentRound = stg_perfection4.GetStoredCurrentRound();
        stg_perfection4.starReq = 52;

        stg_perfection4.enemyNames.push("WARBLERS");
        stg_perfection4.enemyMaterials.push(1);
        stg_perfection4.enemyNames.push("BOXERS");
        stg_perfection4.enemyMaterials.push(7);
        stg_perfection4.enemyNames.push("TERRIERS");
        stg_perfection4.enemyMaterials.push(8);
        
        stages.push(stg_perfection4);

        Stage stg_perfection5 = new Stage();
        stg_perfection5.name = "PERFECTION V";
        stg_perfection5.num = stages.length;
        stg_perfection5.prize = weekendMulti * 3500;
        stg_perfection5.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_PERFECTION5";
        stg_perfection5.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_PERFECTION5";
        stg_perfection5.locked = StageIsLocked(stages);
        stg_perfection5.LoadPersistedData();
        stg_perfection5.currentRound = stg_perfection5.GetStoredCurrentRound();

        stg_perfection5.enemyNames.push("RATTLERS");
        stg_perfection5.enemyMaterials.push(0);
        stg_perfection5.enemyNames.push("IGUANAS");
        stg_perfection5.enemyMaterials.push(1);
        stg_perfection5.enemyNames.push("COBRAS");
        stg_perfection5.enemyMaterials.push(2);
        
        stages.push(stg_perfection5);

        Stage stg_perfection6 = new Stage();
        stg_perfection6.name = "PERFECTION VI";
        stg_perfection6.num = stages.length;
        stg_perfection6.prize = weekendMulti * 4100;
        stg_perfection6.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_PERFECTION6";
        stg_perfection6.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_PERFECTION6";
        stg_perfection6.locked = StageIsLocked(stages);
        stg_perfection6.LoadPersistedData();
        stg_perfection6.currentRound = stg_perfection6.GetStoredCurrentRound();

        stg_perfection6.enemyNames.push("PARROTS");
        stg_perfection6.enemyMaterials.push(3);
        stg_perfection6.enemyNames.push("DIVERS");
        stg_perfection6.enemyMaterials.push(4);
        stg_perfection6.enemyNames.push("PIRATES");
        stg_perfection6.enemyMaterials.push(5);
        
        stages.push(stg_perfection6);

        Stage stg_perfection7 = new Stage();
        stg_perfection7.name = "PERFECTION VII";
        stg_perfection7.num = stages.length;
        stg_perfection7.prize = weekendMulti * 2500;
        stg_perfection7.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_PERFECTION7";
        stg_perfection7.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_PERFECTION7";
        stg_perfection7.locked = StageIsLocked(stages);
        stg_perfection7.LoadPersistedData();
        stg_perfection7.currentRound = stg_perfection7.GetStoredCurrentRound();
        // Assigned only on some PERFECTION stages; PERFECTION III, V and VI leave starReq at its
        // default.
        stg_perfection7.starReq = 62;

        stg_perfection7.enemyNames.push("TIGERS");
        stg_perfection7.enemyMaterials.push(6);
        stg_perfection7.enemyNames.push("JACKALS");
        stg_perfection7.enemyMaterials.push(7);
        stg_perfection7.enemyNames.push("WILDCATS");
        stg_perfection7.enemyMaterials.push(8);
        
        stages.push(stg_perfection7);

        Stage stg_insane1 = new Stage();
        stg_insane1.name = "INSANE";
        stg_insane1.num = stages.length;
        // INSANE starts at index 29, directly after PERFECTION VII at index 28, whose completed
        // flag decides this stage's lock.
        stg_insane1.prize = weekendMulti * 5000;
        stg_insane1.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE1";
        stg_insane1.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_INSANE1";
        stg_insane1.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE1";
        stg_insane1.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_INSANE1";
        stg_insane1.locked = StageIsLocked(stages);
        stg_insane1.LoadPersistedData();
        stg_insane1.currentRound = stg_insane1.GetStoredCurrentRound();

        stg_insane1.enemyNames.push("COYOTES");
        stg_insane1.enemyMaterials.push(9);
        stg_insane1.enemyNames.push("FIREBALLS");
        stg_insane1.enemyMaterials.push(6);
        stg_insane1.enemyNames.push("CREEPS");
        stg_insane1.enemyMaterials.push(3);
        
        stages.push(stg_insane1);

        Stage stg_insane2 = new Stage();
        stg_insane2.name = "INSANE II";
        stg_insane2.num = stages.length;
        stg_insane2.prize = weekendMulti * 2500;
        stg_insane2.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE2";
        stg_insane2.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE2";
        stg_insane2.locked = StageIsLocked(stages);
        stg_insane2.LoadPersistedData();
        stg_insane2.currentRound = stg_insane2.GetStoredCurrentRound();
        stg_insane2.starReq = 68;

        stg_insane2.enemyNames.push("SHARKS");
        stg_insane2.enemyMaterials.push(2);
        stg_insane2.enemyNames.push("WOMBATS");
        stg_insane2.enemyMaterials.push(7);
        stg_insane2.enemyNames.push("ELEPHANTS");
        stg_insane2.enemyMaterials.push(1);
        
        stages.push(stg_insane2);

        Stage stg_insane3 = new Stage();
        stg_insane3.name = "INSANE III";
        stg_insane3.num = stages.length;
        stg_insane3.prize = weekendMulti * 2600;
        stg_insane3.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE3";
        stg_insane3.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE3";
        stg_insane3.locked = StageIsLocked(stages);
        stg_insane3.LoadPersistedData();
        stg_insane3.currentRound = stg_insane3.GetStoredCurrentRound();
        stg_insane3.starReq = 70;

        stg_insane3.enemyNames.push("FROGS");
        stg_insane3.enemyMaterials.push(3);
        stg_insane3.enemyNames.push("HUNTERS");
        stg_insane3.enemyMaterials.push(8);
        stg_insane3.enemyNames.push("AKITAS");
        stg_insane3.enemyMaterials.push(5);
        
        stages.push(stg_insane3);

        Stage stg_insane4 = new Stage();
        stg_insane4.name = "INSANE IV";
        stg_insane4.num = stages.length;
        stg_insane4.prize = weekendMulti * 3000;
        stg_insane4.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE4";
        stg_insane4.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE4";
        stg_insane4.locked = StageIsLocked(stages);
        stg_insane4.LoadPersistedData();
        stg_insane4.currentRound = stg_insane4.GetStoredCurrentRound();
        stg_insane4.starReq = 72;

        stg_insane4.enemyNames.push("SPANIELS");
        stg_insane4.enemyMaterials.push(3);
        stg_insane4.enemyNames.push("SETTERS");
        stg_insane4.enemyMaterials.push(5);
        stg_insane4.enemyNames.push("LYNXES");
        stg_insane4.enemyMaterials.push(1);
        
        stages.push(stg_insane4);

        Stage stg_insane5 = new Stage();
        stg_insane5.name = "INSANE V";
        stg_insane5.num = stages.length;
        stg_insane5.prize = weekendMulti * 2800;
        stg_insane5.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE5";
        stg_insane5.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE5";
        stg_insane5.locked = StageIsLocked(stages);
        stg_insane5.LoadPersistedData();
        stg_insane5.currentRound = stg_insane5.GetStoredCurrentRound();
        stg_insane5.starReq = 80;

        stg_insane5.enemyNames.push("RETRIEVERS");
        stg_insane5.enemyMaterials.push(3);
        stg_insane5.enemyNames.push("PITBULLS");
        stg_insane5.enemyMaterials.push(2);
        stg_insane5.enemyNames.push("SHEEPDOGS");
        stg_insane5.enemyMaterials.push(7);
        
        stages.push(stg_insane5);

        Stage stg_insane6 = new Stage();
        stg_insane6.name = "INSANE VI";
        stg_insane6.num = stages.length;
        stg_insane6.prize = weekendMulti * 2900;
        stg_insane6.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE6";
        stg_insane6.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE6";
        stg_insane6.locked = StageIsLocked(stages);
        stg_insane6.LoadPersistedData();
        stg_insane6.currentRound = stg_insane6.GetStoredCurrentRound();
        stg_insane6.starReq = 85;

        stg_insane6.enemyNames.push("SIDEWINDERS");
        stg_insane6.enemyMaterials.push(2);
        stg_insane6.enemyNames.push("GECKOS");
        stg_insane6.enemyMaterials.push(4);
        stg_insane6.enemyNames.push("CRICKETS");
        stg_insane6.enemyMaterials.push(8);
        
        stages.push(stg_insane6);

        Stage stg_insane7 = new Stage();
        stg_insane7.name = "INSANE VII";
        stg_insane7.num = stages.length;
        stg_insane7.prize = weekendMulti * 5000;
        stg_insane7.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE7";
        stg_insane7.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE7";
        stg_insane7.locked = StageIsLocked(stages);
        stg_insane7.LoadPersistedData();
        stg_insane7.currentRound = stg_insane7.GetStoredCurrentRound();
        stg_insane7.starReq = 92;

        stg_insane7.enemyNames.push("BLASTERS");
        stg_insane7.enemyMaterials.push(9);
        stg_insane7.enemyNames.push("HORNETS");
        stg_insane7.enemyMaterials.push(5);
        stg_insane7.enemyNames.push("ROACHES");
        stg_insane7.enemyMaterials.push(4);
        
        stages.push(stg_insane7);

        Stage stg_insane8 = new Stage();
        // The display name differs from the variable's numbering. num still comes from the list
        // length, 36 here, so ordering and locking follow the push order, not the name.
        stg_insane8.name = "INSANE IX";
        stg_insane8.num = stages.length;
        stg_insane8.prize = weekendMulti * 2100;
        stg_insane8.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE8";
        stg_insane8.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE8";
        stg_insane8.locked = StageIsLocked(stages);
        stg_insane8.LoadPersistedData();
        stg_insane8.currentRound = stg_insane8.GetStoredCurrentRound();
        stg_insane8.starReq = 100;

        stg_insane8.enemyNames.push("LORDS");
        stg_insane8.enemyMaterials.push(9);
        stg_insane8.enemyNames.push("PEPPERS");
        stg_insane8.enemyMaterials.push(7);
        stg_insane8.enemyNames.push("ROMANS");
        stg_insane8.enemyMaterials.push(8);
        
        stages.push(stg_insane8);

        Stage stg_insane9 = new Stage();
        stg_insane9.name = "INSANE X";
        stg_insane9.num = stages.length;
        stg_insane9.prize = weekendMulti * 2400;
        stg_insane9.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE9";
        stg_insane9.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE9";
        stg_insane9.locked = StageIsLocked(stages);
        stg_insane9.LoadPersistedData();
        stg_insane9.currentRound = stg_insane9.GetStoredCurrentRound();
        stg_insane9.starReq = 105;

        stg_insane9.enemyNames.push("HAWKS");
        stg_insane9.enemyMaterials.push(6);
        stg_insane9.enemyNames.push("MONSTERS");
        stg_insane9.enemyMaterials.push(1);
        stg_insane9.enemyNames.push("CREATURES");
        stg_insane9.enemyMaterials.push(3);
        
        stages.push(stg_insane9);
        
        // Last stage pushed, at index 38, with the largest base prize, 7500, and the highest
        // starReq, 111. Its lock depends on the stage pushed at index 37.
        Stage stg_insane21 = new Stage();
        stg_insane21.name = "INSANE XXI";
        stg_insane21.num = stages.length;
        stg_insane21.prize = weekendMulti * 7500;
        stg_insane21.googleAchievementId = "GOOGLE_ACHIEVEMENT_ID_INSANE21";
        stg_insane21.googleLeaderboardId = "GOOGLE_LEADERBOARD_ID_INSANE21";
        stg_insane21.gamecenterAchievementId = "GAMECENTER_ACHIEVEMENT_ID_INSANE21";
        stg_insane21.gamecenterLeaderboardId = "GAMECENTER_LEADERBOARD_ID_INSANE21";
        stg_insane21.locked = StageIsLocked(stages);
        stg_insane21.LoadPersistedData();
        stg_insane21.currentRound = stg_insane21.GetStoredCurrentRound();
        stg_insane21.starReq = 111;

        stg_insane21.enemyNames.push("SPIRITS");
        stg_insane21.enemyMaterials.push(4);
        stg_insane21.enemyNames.push("GNOMES");
        stg_insane21.enemyMaterials.push(3);
        stg_insane21.enemyNames.push("GREMLINS");
        stg_insane21.enemyMaterials.push(1);
        
        stages.push(stg_insane21);

        // Runs only after every stage is built and loaded, so it sees each stage's final completed
        // flag. Locks were decided earlier from predecessors' completed flags and do not change
        // here.
        for (int i = 0; i < stages.length; i++)
        {
            // An explicit cast is needed because the untyped array returns object.
            Stage stg = (Stage)stages[i];
            if (stg.completed)
            {
                // Integer division; every base prize is a multiple of 100, so the result is exact.
                // For example, 2300 becomes 460, or 4600 on a Sunday becomes 920. The tutorial's
                // prize is 0, and 0 divided by 5 stays 0.
                stg.prize = stg.prize / 5;
            }
        }

        // The caller receives this call's fresh Stage objects in push order, so index, num and
        // unlock order all match.
        return stages;
    }

    /// <summary>
    /// Decides a new stage's lock from the stage most recently pushed. That makes it a strict
    /// chain: completing one stage unlocks only the next. It has to be called before the new stage
    /// itself is pushed.
    /// </summary>
    private bool StageIsLocked(UnityScript.Lang.Array stages)
    {
        // An empty list has no predecessor, so the stage is treated as unlocked. In this file the
        // tutorial is always pushed first, so every call here sees at least one element.
        if (stages.length == 0)
        {
            return false;
        }
        else
        {
            // The last element is the stage pushed just before the one being built. The cast is
            // needed because the array is untyped.
            var prevStage = (Stage)stages[stages.length - 1];
            // Equivalent to returning the negation of completed: a completed predecessor gives
            // false, meaning unlocked, and an incomplete one gives true, meaning locked.
            return prevStage.completed ? false : true;
        }
    }

    public virtual void Main()
    {
    }
}
