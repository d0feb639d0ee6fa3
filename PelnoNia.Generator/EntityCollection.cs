/*
 * Typed collection of Entity built on CollectionBase. The constructors and every AddRange overload
 * go through Add. GetEnumerator hides the base enumerator and returns an EntityEnumerator, so
 * foreach yields Entity values. Lookup and removal methods delegate to the inner List.
 */
using System;
using System.Collections;

namespace PelnoNia.Generator {
    /// <summary>
    /// Entity集合
    /// </summary>
    [Serializable()]
    public class EntityCollection : CollectionBase {

        public EntityCollection() {
        }

        /// <summary>
        /// 通过一个EntityCollection来初始化
        /// </summary>
        /// <param name="val"></param>
        public EntityCollection(EntityCollection val) {
            // Copies the entries of val one by one, so afterwards both collections reference the
            // same Entity objects.
            this.AddRange(val);
        }

        /// <summary>
        /// 通过一个Entity数组来初始化
        /// </summary>
        public EntityCollection(Entity[] val) {
            this.AddRange(val);
        }

        /// <summary>
        /// Entity集合索引
        /// </summary>
        public Entity this[int index] {
            get { return (Entity)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// 增加新值
        /// </summary>
        public int Add(Entity val) {
            return List.Add(val);
        }

        /// <summary>
        /// 增加一个数组
        /// </summary>
        public void AddRange(Entity[] val) {
            for (int i = 0; i < val.Length; i++) {
                this.Add(val[i]);
            }
        }

        /// <summary>
        /// 可枚举类型增加
        /// </summary>
        /// <param name="val"></param>
        public void AddRange(IList val) {
            // Each element is cast to Entity, so a non-Entity element throws InvalidCastException
            // partway through, and the elements before it remain added.
            for (int i = 0; i < val.Count; i++) {
                this.Add((Entity)val[i]);
            }
        }

        /// <summary>
        /// 添加已有集合
        /// </summary>
        public void AddRange(EntityCollection val) {
            for (int i = 0; i < val.Count; i++) {
                this.Add(val[i]);
            }
        }

        /// <summary>
        /// 判断集合中是否存在
        /// </summary>
        public bool Contains(Entity val) {
            return List.Contains(val);
        }

        /// <summary>
        /// 拷贝到数组中
        /// </summary>
        public void CopyTo(Entity[] array, int index) {
            List.CopyTo(array, index);
        }

        /// <summary>
        /// index
        /// </summary>
        public int IndexOf(Entity val) {
            return List.IndexOf(val);
        }

        /// <summary>
        /// 插入Entity
        /// </summary>
        public void Insert(int index, Entity val) {
            List.Insert(index, val);
        }

        /// <summary>
        /// 得到缺省的枚举类
        /// </summary>
        public new EntityEnumerator GetEnumerator() {
            return new EntityEnumerator(this);
        }

        /// <summary>
        /// 移除
        /// </summary>
        public void Remove(Entity val) {
            // CollectionBase throws ArgumentException when val is not in the list.
            List.Remove(val);
        }

        /// <summary>
        /// Wraps CollectionBase's own enumerator and casts each item to Entity when it is read.
        /// </summary>
        public class EntityEnumerator : IEnumerator {
            private IEnumerator baseEnumerator;
            private IEnumerable temp;

            public EntityEnumerator(EntityCollection mappings) {
                this.temp = mappings;
                // temp is typed as IEnumerable, so this call reaches CollectionBase's
                // GetEnumerator rather than the hiding EntityCollection.GetEnumerator, which would
                // recurse back into this constructor.
                this.baseEnumerator = temp.GetEnumerator();
            }

            public Entity Current {
                get { return ((Entity)(this.baseEnumerator.Current)); }
            }

            object IEnumerator.Current {
                get { return (this.baseEnumerator.Current); }
            }

            public bool MoveNext() {
                return baseEnumerator.MoveNext();
            }

            bool IEnumerator.MoveNext() {
                return baseEnumerator.MoveNext();
            }

            public void Reset() {
                baseEnumerator.Reset();
            }

            void IEnumerator.Reset() {
                baseEnumerator.Reset();
            }
        }
    }
}
