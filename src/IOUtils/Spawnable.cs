/*
 * Abstract base for spawned game objects. Subclasses supply the spawn and die events, Spawn and
 * the type setup, while the base holds the team number, race and effect setter. FirstActivate
 * spawns first and only then raises EOnFirstActivate. The three Get...Source methods return null
 * unless a subclass overrides them.
 */
using System;
using UnityEngine;

namespace IOUtils
{
    [Serializable]
    public abstract class Spawnable : MonoBehaviour
    {
        public delegate void DOnSpawn(Spawnable source);
        public abstract event DOnSpawn EOnSpawn;

        public delegate void DOnDie(UnityEngine.GameObject source);
        public abstract event DOnDie EOnDie;
        
        public delegate void DOnFirstActivate();
        public event DOnFirstActivate EOnFirstActivate;
        


        [ReadOnly]public SpawnableType spawnableType;
        [ReadOnly]public int teamNo;
        [ReadOnly]public StringVariable race;
        public EffectSetter effectSetter;
        
        public abstract void Spawn();
        protected abstract void SetSpawnableType();

        public virtual void FirstActivate()
        {
            // Spawn runs before the event, so listeners see the object already spawned.
            Spawn();
            if (EOnFirstActivate!=null)EOnFirstActivate();
        }

        public void SetTeamNo(int teamNo)
        {
            this.teamNo=teamNo;
        }

        public virtual Player GetPlayerSource()
        {
            return null;
        }
        public virtual TargetBuild GetBuildSource()
        {
            return null;
        }
        public virtual Piece GetPieceSource()
        {
            return null;
        }
    }
}
