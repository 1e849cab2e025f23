/*
 * Wraps one value under a StaticID and mirrors it into ObserverManager. The constructor registers
 * the value with this object as owner, and Set_value updates the stored string and raises
 * PropertyChanged. The finalizer asks the manager to drop the id only if no live owner still holds
 * it.
 */
using UnityEngine;

namespace MiveVel.Observer
{
    public class Subject<TYPE_OBJECT>
    {
        #region [[Field]]
        protected TYPE_OBJECT   has_value;
        protected StaticID      has_property_name; 
        #endregion
                
        public Subject( TYPE_OBJECT val , StaticID id )
        {
            has_value = (TYPE_OBJECT)val;
            has_property_name = id;

            ObserverManager.instance.Regist_Property<TYPE_OBJECT>(id, val, this);            
        }

        protected internal void Set_value( TYPE_OBJECT val )
        {
            has_value = val;
            ObserverManager.instance.Changed_Property<TYPE_OBJECT>( has_property_name, val );
            ObserverManager.instance.RaisePropertyChanged<TYPE_OBJECT>(this, has_property_name.GetDescription(), val);
        }

        public TYPE_OBJECT Get_value()
        {
            return has_value;
        }

        ~Subject()
        {
            ObserverManager.instance.UnRegist_Dead_Property( has_property_name );
        }
    }

}
