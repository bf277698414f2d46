using Engineer.Data;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace Engineer.Data
{
    /// <summary>
    /// Wires every data change inside a container so that the container's data is sent to the
    /// device.
    /// </summary>
    public static class ComBinding
    {
        
        /// <summary>
        /// Binds all Entries of a IBaseDataContainer (or its inheritors) Data to the communication driver
        /// </summary>
        /// <param name="target"></param>
        public static void BindToComdriver(IBaseDataContainer target)
        {
            FieldInfo[] fields;
            try
            {
                // Covers public and non-public fields, both instance and static, of the runtime
                // type. A static field is shared, so every bound instance adds its own handler to
                // it.
                fields = target.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public| BindingFlags.Instance | BindingFlags.Static);

                    foreach (FieldInfo field in fields)
                    {
                        Type[] interfaces = field.FieldType.GetInterfaces();
                            bool isa = field.FieldType.IsAssignableFrom(typeof(INotifiedDataChange));

                            // Decisions are made from the interfaces of the field's declared type,
                            // not from the value it holds.
                            foreach (Type arrone in interfaces)
                                {
                                    if (arrone == typeof(INotifiedDataChange) || arrone is INotifiedDataChange)
                                    {
                                        var ycc = (field.GetValue(target) as INotifiedDataChange);
                                        if (ycc != null)
                                        {
                                            // The handler sends the owning target, not the field
                                            // that changed. Binding the same object twice adds a
                                            // second handler, so each change would be sent twice.
                                            ycc.PropertyChanged += (e, a) => target.SendData();
                                        }
                                    }
                                    if (arrone == typeof(IBaseDataContainer) || arrone is IBaseDataContainer)
                                    {
                                        var ycc = (field.GetValue(target) as IBaseDataContainer);
                                        if (ycc != null)
                                        {
                                            // Nested containers are bound recursively. A change in
                                            // a nested container sends that container's data, not
                                            // the outer target's.
                                            BindToComdriver(ycc);
                                        }
                                
                                    }  
                            // Bind Dictionary-type data if we find any

                                    if (arrone == typeof(ICollection) || arrone is ICollection)
                                    {

                                        // Handles collections: int-keyed dictionary entries are
                                        // unwrapped to their values, and other elements are
                                        // checked directly.
                                        var collections = ((ICollection)field.GetValue(target));
                                        if (! object.ReferenceEquals(collections, null))
                                        {
                                            var subscriptions = new object[collections.Count];
                                            collections.CopyTo(subscriptions, 0);

                                            foreach (var collected in collections)
                                            {
                                                // Exceptions are swallowed per element, so one
                                                // failing entry does not stop the others from being
                                                // bound.
                                                try
                                                {
                                                    if (!object.ReferenceEquals(null, collected))
                                                    {
                                                        if(collected.GetType() == typeof(KeyValuePair<int, IBaseDataContainer>))
                                                        {
                                                            var iterateover = (KeyValuePair<int, IBaseDataContainer>)collected;
                                                            try
                                                            {
                                                                // A failure while binding one dictionary value is
                                                                // ignored.
                                                                BindToComdriver(iterateover.Value);
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                        else if(collected.GetType() == typeof( KeyValuePair<int, INotifiedDataChange>))
                                                        {
                                                            var iterateovertwo = (KeyValuePair<int, INotifiedDataChange>)collected;
                                                            INotifiedDataChange eikay = (INotifiedDataChange)iterateovertwo.Value;
                                                            // Changes to notifying dictionary values send the
                                                            // owning target.
                                                            eikay.PropertyChanged += (o, e) => target.SendData();
                                                        }
                                                        else
                                                        {
                                                            var chkCollected = collected as IBaseDataContainer;

                                                            var hmcCollected = collected as INotifiedDataChange;
                                                            // An element can be both a container and a notifier.
                                                            // In that case it is bound recursively and also
                                                            // subscribed.
                                                            if (chkCollected != null)
                                                            {
                                                                BindToComdriver(chkCollected);
                                                            }
                                                            if (hmcCollected != null)
                                                            {
                                                                hmcCollected.PropertyChanged += (o, e) => target.SendData();
                                                            }



                                                        }
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                    }
                                }
                            if (field.GetType().IsArray)
                            {


                                var yzz = (field.GetValue(target) as object[]);
                                foreach (var ele in yzz)
                                {
                                    var yc = ele as IBaseDataContainer;
                                    if (yc != null)
                                    {
                                        BindToComdriver(yc);
                                    }
                                
                                }
                            }
                    }
            }
            catch (Exception)
            {
            }
            
        
        }

    }
}
