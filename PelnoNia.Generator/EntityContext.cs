/*
 * Reads the frog tree held in FrogContext to collect entities and the properties they inherit.
 * Entitys flattens RootFrogs into an EntityList, descending through ObjectGroups. The property
 * helpers walk Parent chains and the names listed in InheritBaseEntities; they add interface names
 * to a CodeAttach's BaseTypes and member properties to its MemberProperties.
 */
using System;
using System.Collections.Generic;

namespace PelnoNia.Generator {
    public class EntityContext {
        public EntityContext() {
        }

        public static EntityList Entitys {
            get {
                EntityList reval = new EntityList();
                foreach (FrogObject f in FrogContext.RootFrogs) {
                    Entity e = getEntity(f, reval);
                    if (e != null) reval.Add(e);
                }

                return reval;
            }
        }

        /// <summary>
        /// Returns a root-level Entity for the caller to add, but adds entities found inside groups
        /// to pEntitys itself and returns null, so each entity is added once; other frog kinds are
        /// skipped.
        /// </summary>
        private static Entity getEntity(FrogObject frog, EntityList pEntitys) {
            if (frog is Entity) return (Entity)frog;
            if (frog is ObjectGroup) {
                foreach (FrogObject f in frog.GetChildrenFrog()) {
                    Entity e = getEntity(f, pEntitys);
                    if (e != null) pEntitys.Add(e);
                }
            }

            return null;
        }

        /// <summary>
        /// Starts at the parent rather than pEntity itself and climbs until Parent is null.
        /// </summary>
        public static void GetParentBaseEntityProperties(FrogObjectCollection pFrogs, Entity pEntity, ref CodeAttach pCodeAttach) {
            Entity pe = pEntity.Parent;
            while (true) {
                if (pe == null) return;

                GetBaseEntityProperties(pFrogs, pe.InheritBaseEntities, ref pCodeAttach);
                pe = pe.Parent;
            }
        }

        public static void GetBaseEntityProperties(FrogObjectCollection pFrogs, string pEntities, ref CodeAttach pCodeAttach) {
            if (string.IsNullOrEmpty(pEntities)) return;

            foreach (FrogObject f in pFrogs) {
                if (f is Entity) {
                    // pEntities is read as comma-separated names; for "A,B," the probe text is
                    // ",A,B,", so both ",A," and ",B," match the frog's text.
                    string ent = string.Format(",{0},", f);
                    if (("," + pEntities).IndexOf(ent) == -1) {
                        continue;
                    }

                    Entity be = (Entity)f;
                    // Entities of kind Entity are skipped; every other kind contributes its
                    // properties, and interfaces are also added as base types.
                    if (be.Kind == EntityKinds.Entity) {
                        continue;
                    }

                    if (be.Kind == EntityKinds.Interface) pCodeAttach.BaseTypes.Add(be.EntityName);

                    GetEntityProperties(be, pCodeAttach.MemberProperties);
                }

                // Recurses into the children of every frog, matched or not, so base entities
                // inside groups are found.
                FrogObjectCollection fc = f.GetChildrenFrog();
                if (fc != null && fc.Count > 0) GetBaseEntityProperties(fc, pEntities, ref pCodeAttach);
            }
        }

        public static void GetEntityProperties(Entity pEntity, MemberPropertyCollection pProperties) {
            // Ancestor properties are added before the entity's own, starting from the topmost
            // ancestor.
            if (pEntity.Parent != null) GetEntityProperties(pEntity.Parent, pProperties);
            pProperties.AddRange(pEntity.MemberPropertys);
        }
    }
}
