using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

namespace MiveVel.Observer
{
    public class ObserverManager : INotifyPropertyChanged
    {
        #region [[Fields]]
        private Dictionary<StaticID, string> Dic_Propertys;
        #endregion

        #region [[Singleton]]
        private ObserverManager()
        {
            Dic_Propertys = new Dictionary<StaticID, string>();
        }

        private static ObserverManager _instance;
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

        public void Regist_Property<TYPE_OBJECT>(StaticID id, TYPE_OBJECT val )
        {
            Debug.Log("ObserverManager, Regist_Property : " + id.GetDescription());

            if (Dic_Propertys.ContainsKey(id))
                UnRegist_Property(id);

            Dic_Propertys.Add(id, val.ToString());
        }

        public void UnRegist_Property(StaticID id)
        {
            Dic_Propertys.Remove(id);
        }

        public void Changed_Property<TYPE_OBJECT>(StaticID id, TYPE_OBJECT val)
        {
            Dic_Propertys[id] = val.ToString();
        }

        public string Get_Property_Value(StaticID id)
        {
            string val;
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
