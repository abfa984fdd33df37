/*
 * Owns every battle unit on both teams: it spawns heroes, enemies and bosses from pooled prefabs,
 * tracks them, drives their per-frame updates, and answers targeting queries for them. A unit
 * created through CreateUnit is added to unitList and to exactly one of allyList or enemyList, and
 * most queries read the team list that matches, or opposes, the caller. BattleUpdate waits until
 * every unit reports ready, then updates each one and ends the battle through GameManager when a
 * side has no units left alive. Units leave the lists through RemoveUnit, DestroyTeam or
 * DestroyAll, and new waves are built by CreateAllUnit or CreateUnit after the old units are
 * cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using Server1;

public class UnitManager : SingletonMono_Destroyable<UnitManager> 
{
    /// <summary>
    /// Spawned ally units are parented under this object and placed at its local origin, so
    /// GetInitPos offsets are relative to it.
    /// </summary>
    public GameObject allyContainer;
    /// <summary>
    /// Parent for spawned enemy units, used the same way as allyContainer.
    /// </summary>
    public GameObject enemyContainer;

    /// <summary>
    /// Every live unit from both teams, in creation order; BattleUpdate, picking and the readiness
    /// check walk this list.
    /// </summary>
    List<Unit> unitList = new List<Unit>();
    /// <summary>
    /// Ally and enemy subsets of unitList, kept in step by CreateUnit and RemoveUnit; searches for
    /// opponents read the list opposite the searcher's team.
    /// </summary>
    List<Unit> allyList = new List<Unit>();
    List<Unit> enemyList = new List<Unit>();
    
    public AnimationCurve curveForScale;
    public AnimationCurve curveForMove;

    /// <summary>
    /// Seconds since the last accepted pick; starting at 0.2 lets the very first PickUnit call
    /// through without waiting.
    /// </summary>
    float sumTimeForPicking = 0.2f;

    public void Init() 
    {
        Util.DestroyChild(allyContainer, true);
        Util.DestroyChild(enemyContainer, true);
    }

    /// <summary>
    /// Runs one battle frame: it does nothing until every unit is ready, then advances the pick
    /// timer, updates each unit, and checks whether either side has no units left alive.
    /// </summary>
    public void BattleUpdate()
    {
        // The pick timer is paused too while units are not all ready, so picking stays blocked
        // until the battle actually runs.
        if (IsAllReadyToBattle() == false) return;

        sumTimeForPicking += Time.deltaTime;
        for(int i = 0; i < unitList.Count; i++)
        {
            var target = unitList[i];
            target.BattleUpdate();
        }

        // Allies are checked first, so if both sides reach zero alive in the same frame the result
        // is a loss.
        if (GameManager.Instance.IsFinishedBattle() == false)
        {
            if (GetAliveUnitCount(eUnitTeam.Ally) == 0) GameManager.Instance.FinishBattle(eBattleResult.Lose);
            else if (GetAliveUnitCount(eUnitTeam.Enemy) == 0) GameManager.Instance.FinishBattle(eBattleResult.Win);
        }
    }

    /// <summary>
    /// Clears all existing units and bullets first, so a rebuilt wave never overlaps the previous
    /// one.
    /// </summary>
    public void CreateAllUnit()
    {
        DestroyAll();
        CreateUnit(eUnitTeam.Ally, false);
        CreateUnit(eUnitTeam.Enemy, false);
    }

    /// <summary>
    /// Enemy count grows with the stage number; for example stage 25 falls in the under-40 band and
    /// gives 5 enemies, and stage 200 or above gives 9.
    /// </summary>
    int GetEnemyCount()
    {
        var stage = GameManager.Instance.GetCurrentStage();

        if (stage < 10) return 3;
        else if (stage < 20) return 4;
        else if (stage < 40) return 5;
        else if (stage < 70) return 6;
        else if (stage < 150) return 7;
        else if (stage < 200) return 8;
        else return 9;
    }

    /// <summary>
    /// Maps an enemy's spawn index to a formation slot, using the same stage bands as GetEnemyCount
    /// so each band has one slot per enemy; an index past the band's listed cases takes the final
    /// else slot.
    /// </summary>
    eUnitPosition GetEnemyPosition(int index)
    {
        var stage = GameManager.Instance.GetCurrentStage();

        if (stage < 10) 
        {
            if (index == 0) return eUnitPosition.B;
            else if (index == 1) return eUnitPosition.D;
            else return eUnitPosition.F;
        }
        else if (stage < 20)
        {
            if (index == 0) return eUnitPosition.B;
            else if (index == 1) return eUnitPosition.D;
            else if (index == 2) return eUnitPosition.E;
            else return eUnitPosition.F;
        }
        else if (stage < 40)
        {
            if (index == 0) return eUnitPosition.B;
            else if (index == 1) return eUnitPosition.D;
            else if (index == 2) return eUnitPosition.E;
            else if (index == 3) return eUnitPosition.F;
            else return eUnitPosition.H;
        }
        else if (stage < 70)
        {
            if (index == 0) return eUnitPosition.A;
            else if (index == 1) return eUnitPosition.B;
            else if (index == 2) return eUnitPosition.C;
            else if (index == 3) return eUnitPosition.D;
            else if (index == 4) return eUnitPosition.E;
            else return eUnitPosition.F;
        }
        else if (stage < 150)
        {
            if (index == 0) return eUnitPosition.A;
            else if (index == 1) return eUnitPosition.B;
            else if (index == 2) return eUnitPosition.C;
            else if (index == 3) return eUnitPosition.D;
            else if (index == 4) return eUnitPosition.E;
            else if (index == 5) return eUnitPosition.F;
            else return eUnitPosition.H;
        }
        else if (stage < 200)
        {
            if (index == 0) return eUnitPosition.A;
            else if (index == 1) return eUnitPosition.B;
            else if (index == 2) return eUnitPosition.C;
            else if (index == 3) return eUnitPosition.D;
            else if (index == 4) return eUnitPosition.E;
            else if (index == 5) return eUnitPosition.F;
            else if (index == 6) return eUnitPosition.H;
            else return eUnitPosition.I;
        }
        else
        {
            // The index is cast to the enum and then incremented, so index 0 yields the enum value
            // 1 and each later index shifts one member further.
            return (eUnitPosition)index + 1;
        }
    }

    /// <summary>
    /// Allies come from the player's allocated heroes; enemies are rolled at random until the
    /// stage's enemy count is filled.
    /// </summary>
    public void CreateUnit(eUnitTeam team, bool destroy = false)
    {
        if (destroy) DestroyTeam(team);

        if (team == eUnitTeam.Ally)
        {
            CreateHero(eUnitTeam.Ally);
        }
        else
        {
            int i = 0;
            // GetEnemyCount is re-read on every pass, and rejected rolls continue without
            // advancing i, so only accepted enemies count toward the total.
            while (i < GetEnemyCount())
            {
                eUnitID unitID = GetRandomEnemy();
                // These three IDs are rerolled whenever drawn and so never appear as normal
                // enemies.
                if (unitID == eUnitID.Flameheart || unitID == eUnitID.DragonBoss || unitID == eUnitID.SeaserpentBoss) continue;

                // Rejects an ID already present in enemyList, so each enemy in a wave is a
                // distinct unit type.
                bool isExist = false;
                for (int j = 0; j < enemyList.Count; j++)
                {
                    if (enemyList[j].unitID == unitID)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist) continue;

                eUnitLevelType levelType = eUnitLevelType.Normal;
                // Every stage that is a multiple of 50, such as 50 or 100, spawns its whole wave
                // at Elite level.
                if (GameManager.Instance.GetCurrentStage() % 50 == 0) levelType = eUnitLevelType.Elite;

                CreateUnit(team, unitID, GetEnemyPosition(i), null, levelType);
                i++;
            }
        }
    }

    /// <summary>
    /// Recreates every allocated hero that no longer has a unit in allyList and gives the new unit
    /// a partial HP value.
    /// </summary>
    public void ReviveHero()
    {
        var healVal = DataManager.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.DeadHeroHPRecoveryWhenStageClear);
        var userCharacterList = DataManager.Instance.userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All);

        for (int i = 0; i < userCharacterList.Count; i++)
        {
            var characterInfo = userCharacterList[i];
            bool isDead = true;
            // A hero counts as dead when no ally unit holds the same characterInfo reference; it
            // relies on RemoveUnit having taken dead heroes out of allyList.
            for (int j = 0; j < allyList.Count; j++)
            {
                if (allyList[j].characterInfo == characterInfo)
                {
                    isDead = false;
                    break;
                }
            }

            if (isDead)
            {
                var unit = CreateUnit(eUnitTeam.Ally, characterInfo.unitID, characterInfo.allPosition, characterInfo, eUnitLevelType.Hero);
                // New HP is 10% of the freshly created unit's current HP plus that HP times the
                // artifact value; with 1000 HP and a value of 0.2 this gives 100 + 200 = 300.
                unit.SetHP(Util.ToLong(unit.GetCurHP() * 0.1f + unit.GetCurHP() * healVal));
            }
        }
    }

    /// <summary>
    /// Spawns one Hero-level unit per allocated character, from the player's data for allies or the
    /// other user's data otherwise, at each character's stored position.
    /// </summary>
    public void CreateHero(eUnitTeam unitTeam = eUnitTeam.Ally)
    {
        List<UserCharacterInfo> heroList = null;
        if (unitTeam == eUnitTeam.Ally)
            heroList = DataManager.Instance.userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All);
        else
            heroList = DataManager.Instance.otherUserData.userCharacterData.GetAllocatedCharacterList(eFormationType.All);

        for(int i = 0; i < heroList.Count; i++)
        {
            var characterInfo = heroList[i];
            CreateUnit(unitTeam, characterInfo.unitID, characterInfo.allPosition, characterInfo, eUnitLevelType.Hero);
        }
    }

    /// <summary>
    /// Places the dungeon's boss alone at slot E with Boss level and doubles its effect scale.
    /// </summary>
    public void CreateBoss()
    {
        eUnitID unitID = GameManager.Instance.GetDungeon().GetBoss();
        var obj = CreateUnit(eUnitTeam.Enemy, unitID, eUnitPosition.E, null, eUnitLevelType.Boss);
        obj.SetEffectScale(2);
    }

    /// <summary>
    /// Asks each unit on one team to die at once; iterating from the end keeps the indices still to
    /// be visited valid if a unit is taken out of this same list during the call.
    /// </summary>
    public void DestroyTeam(eUnitTeam team)
    {
        List<Unit> units = null;
        if (team == eUnitTeam.Ally) units = allyList;
        else units = enemyList;

        for (int i = units.Count - 1; i >= 0; i--)
        {
            var target = units[i];
            target.ProcessDieImmediately();
        }
    }

    /// <summary>
    /// The lists are cleared after both teams are processed, so no reference survives even if a
    /// unit's death did not remove itself.
    /// </summary>
    public void DestroyAll()
    {
        DestroyTeam(eUnitTeam.Ally);
        DestroyTeam(eUnitTeam.Enemy);
        unitList.Clear();
        allyList.Clear();
        enemyList.Clear();
        BulletManager.Instance.DestroyAll();
    }

    /// <summary>
    /// Takes a pooled prefab for the unit ID, attaches the behaviour for its class, parents it to
    /// the team container, sets its identity fields and then calls Init.
    /// </summary>
    public Unit CreateUnit(eUnitTeam team, eUnitID unitID, eUnitPosition unitPosition, UserCharacterInfo characterInfo = null, eUnitLevelType unitLevel = eUnitLevelType.Normal)
    {
        Unit unit = null;

        var poolingObj = PoolingManager.Instance.GetPoolingObject(eGamePrefabType.Unit, unitID.ToString());
        // The name suffix is the current total unit count, so names within one wave differ, for
        // example the third unit created is suffixed 2.
        poolingObj.go.name = string.Format("{0}{1}", unitID.ToString(), unitList.Count);

        var unitClass = Util.GetUnitClass(unitID);
        // If the class matches none of these cases, unit stays null and the following member
        // accesses throw.
        switch (unitClass)
        {
            case eUnitClass.Melee:
                unit = poolingObj.go.AddComponent<Melee>();
                break;
            case eUnitClass.Mage:
                unit = poolingObj.go.AddComponent<Mage>();
                break;
            case eUnitClass.Range:
                unit = poolingObj.go.AddComponent<Range>();
                break;
        }

        if (characterInfo != null)
        {
            // This level is overwritten a few lines below by unitLevel, so the stored level type
            // is always the unitLevel argument.
            unit.unitLevelType = eUnitLevelType.Hero;
            unit.characterInfo = characterInfo;
        }

        if (team == eUnitTeam.Ally)
        {
            poolingObj.go.gameObject.transform.SetParent(allyContainer.transform);
            allyList.Add(unit);
        }
        else
        {
            poolingObj.go.gameObject.transform.SetParent(enemyContainer.transform);
            enemyList.Add(unit);
        }
        poolingObj.go.gameObject.transform.localPosition = Vector3.zero;
        poolingObj.go.gameObject.transform.localScale = Vector3.one;

        unit.poi = poolingObj;
        unit.unitLevelType = unitLevel;
        unit.unitPosition = unitPosition;
        unit.unitTeam = team;
        unit.unitID = unitID;
        // Team, position and ID are set before GetInitPos and Init are called, because GetInitPos
        // reads the position and team from the unit.
        unit.initPos = GetInitPos(unit);
        unit.Init();
        // Draw depth rises with the slot's enum value, so later slots in the enum render above
        // earlier ones.
        unit.SetDepth(3 + (int)unitPosition);
        unitList.Add(unit);

        return unit;
    }

    /// <summary>
    /// Returns the spawn point for the unit's slot: three columns of three rows, mirrored to
    /// negative x for allies and lifted by 3.52 in y; for example slot E on the ally side gives
    /// (-2, 3.52).
    /// </summary>
    public Vector2 GetInitPos(Unit unit)
    {
        Vector2 pos = Vector2.zero;
        switch (unit.unitPosition)
        {
            case eUnitPosition.A:
                pos = new Vector2(1.07f, 0.81f);
                break;
            case eUnitPosition.B:
                pos = new Vector2(1.07f, 0f);
                break;
            case eUnitPosition.C:
                pos = new Vector2(1.07f, -0.81f);
                break;
            case eUnitPosition.D:
                pos = new Vector2(2f, 0.81f);
                break;
            case eUnitPosition.E:
                pos = new Vector2(2f, 0f);
                break;
            case eUnitPosition.F:
                pos = new Vector2(2f, -0.81f);
                break;
            case eUnitPosition.G:
                pos = new Vector2(2.87f, 0.81f);
                break;
            case eUnitPosition.H:
                pos = new Vector2(2.87f, 0f);
                break;
            case eUnitPosition.I:
                pos = new Vector2(2.87f, -0.81f);
                break;
        }

        if (unit.GetTeam() == eUnitTeam.Ally) pos.x = -pos.x;
        pos.y += 3.52f;

        return pos;
    }

    /// <summary>
    /// Returns the first living opponent in list order, not the nearest one, or null when none are
    /// alive.
    /// </summary>
    public Unit GetEnemy(Unit searcher)
    {
        List<Unit> enemyList;
        if (searcher.IsAlly() == true) enemyList = this.enemyList;
        else enemyList = this.allyList;

        for(int i = 0; i < enemyList.Count; i++)
        {
            var target = enemyList[i];
            if (target.IsDead() == true) continue;
            return target;
        }

        return null;
    }

    /// <summary>
    /// Scans living opponents for the smallest distance; opponents 999 units or farther away are
    /// never chosen.
    /// </summary>
    public Unit GetNearestEnemy(Unit searcher)
    {
        List<Unit> enemyList;
        if (searcher.IsAlly() == true) enemyList = this.enemyList;
        else enemyList = this.allyList;

        float dist = 999;
        Unit targetEnemy = null;
        for (int i = 0; i < enemyList.Count; i++)
        {
            var target = enemyList[i];
            if (target.IsDead() == true) continue;

            var result = Vector2.Distance(searcher.GetCurPos(), target.GetCurPos());
            if (result < dist)
            {
                dist = result;
                targetEnemy = target;
            }
        }

        return targetEnemy;
    }

    /// <summary>
    /// Returns units from the searcher's own team within range, minus excludeUnit; the searcher
    /// itself is included unless passed as excludeUnit.
    /// </summary>
    public List<Unit> GetRangeInUnit(Unit searcher, float range, Unit excludeUnit)
    {
        List<Unit> result = new List<Unit>();

        List<Unit> units;
        if (searcher.GetTeam() == eUnitTeam.Ally) units = allyList;
        else units = enemyList;

        // Only the searcher's own team is scanned here, and dead units are
        // included. A unit exactly at range counts as inside.
        for (int i = 0; i < units.Count; i++)
        {
            var target = units[i];
            if (target == excludeUnit) continue;
            if (Vector2.Distance(searcher.GetCurPos(), target.GetCurPos()) > range) continue;
            result.Add(target);
        }

        return result;
    }

    /// <summary>
    /// Returns every unit of the given team, dead ones included, whose current position lies within
    /// range of pos, with the boundary counted as inside.
    /// </summary>
    public List<Unit> GetRangeInUnit(Vector2 pos, float range, eUnitTeam team)
    {
        List<Unit> result = new List<Unit>();

        List<Unit> units;
        if (team == eUnitTeam.Ally) units = allyList;
        else units = enemyList;

        for (int i = 0; i < units.Count; i++)
        {
            var target = units[i];
            if (Vector2.Distance(pos, target.GetCurPos()) > range) continue;
            result.Add(target);
        }

        return result;
    }

    /// <summary>
    /// Detaches a unit from the master and team lists; when the removed unit is an ally, each
    /// remaining enemy then has SetStat(true) called on it.
    /// </summary>
    public void RemoveUnit(Unit unit)
    {
        unitList.Remove(unit);
        if (unit.GetTeam() == eUnitTeam.Ally) allyList.Remove(unit);
        else enemyList.Remove(unit);

        if (unit.IsAlly())
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                var target = enemyList[i];
                target.SetStat(true);
            }
        }
    }
    
    /// <summary>
    /// Random.Range with integers excludes the upper bound, so the first roll gives 0 to 9: values
    /// 0 to 3 (40%) pick from the widest ID range and each later value covers its own 10% branch.
    /// </summary>
    public eUnitID GetRandomEnemy()
    {
        var rnd = Random.Range(0, 10);
        if (rnd <= 3)
        {
            return (eUnitID)Random.Range(97, 300);
        }
        else if (rnd == 4)
        {
            // This branch splits its 10% three ways by a second roll of 0 to 2.
            rnd = Random.Range(0, 3);
            if (rnd == 0) return (eUnitID)Random.Range(302, 311);
            else if (rnd == 1) return (eUnitID)Random.Range(313, 317);
            else return (eUnitID)Random.Range(87, 95);
        }
        else if (rnd == 5)
        {
            return (eUnitID)Random.Range(319, 354);
        }
        else if (rnd == 6)
        {
            return (eUnitID)Random.Range(404, 412);
        }
        else if (rnd == 7)
        {
            return (eUnitID)Random.Range(414, 422);
        }
        else if (rnd == 8)
        {
            return (eUnitID)Random.Range(390, 402);
        }
        else
        {       
            return (eUnitID)Random.Range(356, 388);
        }
    }

    /// <summary>
    /// Counts units that are not fully dead using IsCompletedDead, unlike the targeting queries,
    /// which skip any unit whose IsDead is true.
    /// </summary>
    public int GetAliveUnitCount(eUnitTeam team)
    {
        List<Unit> units;
        if (team == eUnitTeam.Ally) units = allyList;
        else units = enemyList;

        int cnt = 0;
        for(int i = 0; i < units.Count; i++)
        {
            var target = units[i];
            if (target.IsCompletedDead()) continue;
            cnt++;
        }

        return cnt;
    }

    /// <summary>
    /// Calls ResetAttackSumTime on every unit of both teams.
    /// </summary>
    public void ResetAllUnitAttackSumTime()
    {
        for(int i = 0; i < unitList.Count; i++)
        {
            var target = unitList[i];
            target.ResetAttackSumTime();
        }
    }

    /// <summary>
    /// Returns a new list of all living opponents of the searcher, in list order.
    /// </summary>
    public List<Unit> GetEnemies(Unit searcher)
    {
        List<Unit> enemyList;
        if (searcher.IsAlly() == true) enemyList = this.enemyList;
        else enemyList = this.allyList;
        List<Unit> results = new List<Unit>();
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i].IsDead()) continue;
            results.Add(enemyList[i]);
        }

        return results;
    }

    /// <summary>
    /// Distance is measured to each opponent's hit position, and a unit exactly at range is
    /// included.
    /// </summary>
    public List<Unit> GetInRangeEnemyTeamUnit(Unit searcher, Vector2 pivotPos, float range)
    {
        List<Unit> results = new List<Unit>();
        Unit target = null;
        float dist = 0.0f;

        List<Unit> enemyList;
        if (searcher.IsAlly() == true) enemyList = this.enemyList;
        else enemyList = this.allyList;

        for (int i = 0; i < enemyList.Count; i++)
        {
            target = enemyList[i];
            if (target.IsDead()) continue;

            dist = Vector2.Distance(pivotPos, target.GetHitPos());
            if (dist <= range) results.Add(target);
        }

        return results;
    }

    /// <summary>
    /// Scans the master list for living units of the given team strictly closer than range to
    /// pivotPos, measured to current positions.
    /// </summary>
    public List<Unit> GetInRangeSameTeamUnit(eUnitTeam team, Vector2 pivotPos, float range)
    {
        List<Unit> results = new List<Unit>();
        Unit target = null;
        float dist = 0.0f;

        for (int i = 0; i < unitList.Count; i++)
        {
            target = unitList[i];
            if (target.IsDead()) continue;
            if (target.GetTeam() != team) continue;

            dist = Vector2.Distance(pivotPos, target.GetCurPos());
            if (dist < range) results.Add(target);
        }

        return results;
    }

    /// <summary>
    /// Like the team overload, but the team and centre come from pivotUnit and the pivot itself is
    /// left out.
    /// </summary>
    public List<Unit> GetInRangeSameTeamUnit(Unit pivotUnit, float range)
    {
        List<Unit> results = new List<Unit>();
        Unit target = null;
        float dist = 0.0f;

        for (int i = 0; i < unitList.Count; i++)
        {
            target = unitList[i];
            if (target.IsDead()) continue;

            if (target.unitTeam != pivotUnit.unitTeam || target == pivotUnit) continue;

            dist = Vector2.Distance(pivotUnit.GetCurPos(), target.GetCurPos());
            if (dist < range) results.Add(target);
        }

        return results;
    }

    /// <summary>
    /// Takes its team from pivotUnit but measures from pos to each ally's hit position, and leaves
    /// the pivot unit out.
    /// </summary>
    public List<Unit> GetInRangeSameTeamUnit(Unit pivotUnit, float range, Vector3 pos)
    {
        List<Unit> results = new List<Unit>();
        Unit target = null;
        float dist = 0.0f;

        for (int i = 0; i < unitList.Count; i++)
        {
            target = unitList[i];
            if (target.IsDead()) continue;
            if (target.unitTeam != pivotUnit.unitTeam || target == pivotUnit) continue;

            dist = Vector2.Distance(pos, target.GetHitPos());
            if (dist < range) results.Add(target);
        }

        return results;
    }

    /// <summary>
    /// First gathers opponents strictly within searchDistance of pivotPos, dead ones included, then
    /// returns the closest of them or null.
    /// </summary>
    public Unit GetInDistanceEnemy(Unit attacker, Vector2 pivotPos, float searchDistance)
    {
        List<Unit> enemyList;
        if (attacker.IsAlly() == true) enemyList = this.enemyList;
        else enemyList = this.allyList;

        List<Unit> results = new List<Unit>();
        for (int i = 0; i < enemyList.Count; i++)
        {
            var oppo = enemyList[i];
            var oppoPos = oppo.GetCurPos();
            var dist = Vector2.Distance(pivotPos, oppoPos);
            if (searchDistance > dist) results.Add(enemyList[i]);
        }

        Unit result = null;        
        float minDist = 9999999;
        for (int i = 0; i < results.Count; i++)
        {
            var oppo = results[i];
            var oppoPos = oppo.GetCurPos();
            var dist = Vector2.Distance(pivotPos, oppoPos);
            if (minDist > dist)
            {
                minDist = dist;
                result = results[i];
            }
        }

        return result;
    }

    /// <summary>
    /// Builds the list through cnt passes, each adding the nearest living opponent not yet chosen;
    /// if fewer than cnt remain, the result is shorter, for example cnt 3 with 2 alive returns 2.
    /// </summary>
    public List<Unit> GetNearestEnemy(Unit searcher, int cnt)
    {
        List<Unit> enemyList;
        if (searcher.IsAlly() == true) enemyList = this.enemyList;
        else enemyList = this.allyList;
        List<Unit> results = new List<Unit>();

        for (int i = 0; i < cnt; i++)
        {
            var dist = 999f;
            Unit target = null;
            for (int j = 0; j < enemyList.Count; j++)
            {
                var tar = enemyList[j];
                if (tar.IsDead()) continue;

                var result = results.Find(delegate (Unit obj)
                {
                    return tar == obj;
                });
                if (result != null) continue;

                var result2 = Vector2.Distance(searcher.GetCurPos(), tar.GetCurPos());
                if (result2 < dist)
                {
                    dist = result2;
                    target = tar;
                }
            }

            if (target != null) results.Add(target);
        }

        return results;
    }

    public Unit GetHero(UserCharacterInfo hero)
    {
        for(int i = 0; i < allyList.Count; i++)
        {
            if (hero == allyList[i].characterInfo)
                return allyList[i];
        }
        return null;
    }

    /// <summary>
    /// Returns the manager's own list, not a copy, so changes made by a caller alter the tracked
    /// allies directly.
    /// </summary>
    public List<Unit> GetAllyList()
    {
        return allyList;
    }

    /// <summary>
    /// Returns up to searchCount living units of the team with the lowest HP ratio first.
    /// </summary>
    public List<Unit> GetSortyMinHPSameTeamUnitList(eUnitTeam team, int searchCount)
    {
        Unit unit = null;
        List<Unit> results = new List<Unit>();        

        List<Unit> units;
        if (team == eUnitTeam.Ally) units = allyList;
        else units = enemyList;

        for(int i = 0; i < units.Count; i++)
        {
            unit = units[i];
            if (unit.IsDead()) continue;
            results.Add(unit);
        }

        // With fewer living units than requested, all of them come back unsorted.
        if (results.Count < searchCount) return results;

        results.Sort(delegate (Unit obj1, Unit obj2)
        {
            return obj1.GetHPRatio().CompareTo(obj2.GetHPRatio());
        });

        // This check runs over all team units, dead ones included, and does not look at the sorted
        // list.
        bool isAllMaxHP = true;
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].IsMaxHp() == false)
            {
                isAllMaxHP = false;
                break;
            }
        }

        if (isAllMaxHP == false)
            return results.GetRange(0, searchCount);
        else
        {
            // When every unit is at full HP the ratio order carries no choice, so a single
            // requested target is picked at random among the living units.
            if (searchCount == 1)
            {
                unit = results[Random.Range(0, results.Count)];
                results.Clear();
                results.Add(unit);
                return results;
            }
            else
            {
                return results.GetRange(0, searchCount);
            }
            
        }
    }
    
    /// <summary>
    /// Returns count distinct random living opponents; when no more than count are alive, all of
    /// them come back in list order.
    /// </summary>
    public List<Unit> GetRandomEnemy(Unit searcher, int count)
    {
        List<Unit> results = new List<Unit>();

        List<Unit> enemyList;
        if (searcher.IsAlly() == true) enemyList = this.enemyList;
        else enemyList = this.allyList;

        List<Unit> searchList = new List<Unit>();
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i].IsDead()) continue;
            searchList.Add(enemyList[i]);
        }

        if (searchList.Count > count)
        {
            while (true)
            {
                // The flag is true when the drawn unit is not yet in results, so the loop keeps
                // drawing until count distinct units are collected.
                bool overlap = true;
                Unit target = searchList[Random.Range(0, searchList.Count)];
                for (int i = 0; i < results.Count; i++)
                {
                    if (results[i] == target) overlap = false;
                }

                if (overlap == true) results.Add(target);

                if (results.Count == count) break;
            }
        }
        else return searchList;

        return results;
    }

    /// <summary>
    /// Returns one living opponent chosen uniformly at random, or null when none remain.
    /// </summary>
    public Unit GetRandomEnemy(Unit searcher)
    {
        List<Unit> enemyList;
        if (searcher.IsAlly() == true) enemyList = this.enemyList;
        else enemyList = this.allyList;
        List<Unit> results = new List<Unit>();
        for (int i = 0; i < enemyList.Count; i++)
        {
            if (enemyList[i].IsDead()) continue;
            results.Add(enemyList[i]);
        }

        if (results.Count > 0) return results[Random.Range(0, results.Count)];

        return null;
    }

    /// <summary>
    /// Accepts at most one pick every 0.2 seconds of battle time and calls Picking on the unit
    /// whose hit position is closest to pos within its pick radius.
    /// </summary>
    public void PickUnit(Vector2 pos)
    {
        if (sumTimeForPicking >= 0.2f)
            sumTimeForPicking = 0;
        else
            return;

        float minDist = 9999;        
        Unit result = null;
        float radius = 0.5f;
        for (int i = 0; i < unitList.Count; i++)
        {
            var unit = unitList[i];
            radius = 0.5f;

            var dist = Vector2.Distance(unit.GetHitPos(), pos);            
            
            // Allies use a radius of 1 against 0.5 for enemies; for example a tap 0.7 from an
            // ally's hit position selects it, but the same tap near an enemy does not.
            if (unit.IsAlly()) radius = 1;

            if (dist < radius && dist < minDist)
            {
                minDist = dist;
                result = unit;
            }
        }

        if (result != null) result.Picking();
    }

    /// <summary>
    /// Returns false as soon as one unit is not ready; with no units at all it returns true.
    /// </summary>
    public bool IsAllReadyToBattle()
    {
        for (int i = 0; i < unitList.Count; i++)
        {
            var unit = unitList[i];
            if (unit.IsReadyToBattle() == false) return false;
        }

        return true;
    }

    /// <summary>
    /// Heals each unit in allyList by its max HP times the artifact value; with 1000 max HP and 0.1
    /// that is 100, and nothing happens when the value is not positive.
    /// </summary>
    public void DoHealAliveHero()
    {
        var userCharacterList = DataManager.Instance.userData.userCharacterData.GetAllocatedCharacterList(eFormationType.All);

        var healVal = DataManager.Instance.userData.userArtifactData.GetAbilityValue(eArtifactAbilityType.HPRecoveryWhenStageClear);
        if (healVal > 0)
        {
            for (int i = 0; i < allyList.Count; i++)
            {
                var target = allyList[i];
                target.SetDamage(target, eDamageType.Heal, Util.ToLong(target.GetMaxHP() * healVal), eSkillEffectType.None, 0f);
            }
        }
    }

    /// <summary>
    /// Stops the coroutines and pending Invoke calls started on this manager component; those
    /// started on the units themselves are not affected.
    /// </summary>
    public void StopProcess()
    {
        StopAllCoroutines();
        CancelInvoke();
    }
}
