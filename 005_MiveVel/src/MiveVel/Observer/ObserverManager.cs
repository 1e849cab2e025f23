/*
 * Keeps a process-wide table that maps each StaticID to the string form of a value, filled by
 * Subject instances, plus a weak reference to the Subject that registered each id. Reads and
 * writes of the table take a lock on the property dictionary, because removals can arrive from
 * finalizers on another thread. Value changes are also announced through PropertyChanged, which
 * carries only the id's description as the property name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

namespace MiveVel.Observer
{
    public class ObserverManager : INotifyPropertyChanged
    {
        #region [[Fields]]
        private Dictionary<StaticID, string> Dic_Propertys;
        /// <summary>
        /// These are weak so an owner can still be finalized. UnRegist_Dead_Property uses a cleared
        /// target to tell a dead owner from a live one.
        /// </summary>
        private Dictionary<StaticID, WeakReference> Dic_Owners;
        #endregion

        #region [[Singleton]]
        private ObserverManager()
        {
            Dic_Propertys = new Dictionary<StaticID, string>();
            Dic_Owners = new Dictionary<StaticID, WeakReference>();
        }

        private static ObserverManager _instance;
        /// <summary>
        /// Created lazily on first access; Initialize only reports whether that has happened.
        /// </summary>
        public static ObserverManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ObserverManager();
                    Debug.Log("ObserverManager, create instance");
                }
                return _instance;
            }
        }

        ~ObserverManager()
        {
            Dic_Propertys.Clear();
        }

        public bool Initialize()
        {
            return _instance != null;
        }

        #endregion

        public void Regist_Property<TYPE_OBJECT>(StaticID id, TYPE_OBJECT val, object owner)
        {
            Debug.Log("ObserverManager, Regist_Property : " + id.GetDescription());

            lock (Dic_Propertys)
            {
                // Registering an id again replaces both its value and its owner, so the newest
                // Subject wins.
                if (Dic_Propertys.ContainsKey(id))
                    UnRegist_Property(id);

                Dic_Propertys.Add(id, val.ToString());
                Dic_Owners[id] = new WeakReference(owner);
            }
        }

        public void UnRegist_Property(StaticID id)
        {
            lock (Dic_Propertys) Dic_Propertys.Remove(id);
        }

        // From a Subject's finalizer, on the finalizer thread: keeps the id while a newer, live Subject holds it.
        public void UnRegist_Dead_Property(StaticID id)
        {
            lock (Dic_Propertys)
            {
                WeakReference owner;
                if (Dic_Owners.TryGetValue(id, out owner) && owner.Target == null)
                    Dic_Propertys.Remove(id);
            }
        }

        public void Changed_Property<TYPE_OBJECT>(StaticID id, TYPE_OBJECT val)
        {
            lock (Dic_Propertys) Dic_Propertys[id] = val.ToString();
        }

        /// <summary>
        /// An id that is missing yields the literal string "NULL" rather than null.
        /// </summary>
        public string Get_Property_Value(StaticID id)
        {
            string val;
            lock (Dic_Propertys)
                if (Dic_Propertys.TryGetValue(id, out val))
                {
                    return val;
                }
            return "NULL";
        }

        #region [[INotifyPropertyChanged]]
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged<TYPE_OBJECT>(object obj, string name, TYPE_OBJECT val)
        {
            if (PropertyChanged != null)            
                PropertyChanged(obj, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
