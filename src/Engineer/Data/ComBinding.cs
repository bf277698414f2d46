/*
 * Walks an IBaseDataContainer by reflection and subscribes to change events, so that when a value
 * it holds changes, the container holding that value sends its data. Each field's value is checked
 * in turn. A change notifier gets a PropertyChanged handler that calls the holder's SendData. A
 * nested container is bound by a recursive call, with itself as the holder. Elements of a
 * collection are handled the same way. Handlers are only added, never removed, so binding the same
 * object twice makes each change send twice.
 */
using Engineer.Data;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

namespace Engineer.Data
{
    public static class ComBinding
    {
        
        /// <summary>
        /// Binds all Entries of a IBaseDataContainer (or its inheritors) Data to the communication driver
        /// </summary>
        /// <param name="target"></param>
        public static void BindToComdriver(IBaseDataContainer target)
        {
            FieldInfo[] fields;
            // Any exception in the walk outside the per-element block lands in the outer catch.
            // Binding of the remaining fields then ends without any report.
            try
            {
                // Public, non-public, instance and static fields are all read. For a static field,
                // GetValue ignores the target it is given.
                fields = target.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Public| BindingFlags.Instance | BindingFlags.Static);

                    foreach (FieldInfo field in fields)
                    {
                        // The case is chosen from the interfaces the field's declared type
                        // implements, not from the runtime value. A type implementing several of
                        // the tested interfaces is handled once under each.
                        Type[] interfaces = field.FieldType.GetInterfaces();

                            foreach (Type interfaceType in interfaces)
                                {
                                    if (interfaceType == typeof(INotifiedDataChange) || interfaceType is INotifiedDataChange)
                                    {
                                        var notifier = (field.GetValue(target) as INotifiedDataChange);
                                        if (notifier != null)
                                        {
                                            // The handler ignores its arguments and sends the
                                            // whole holder's data, not just the changed value.
                                            notifier.PropertyChanged += (e, a) => target.SendData();
                                        }
                                    }
                                    if (interfaceType == typeof(IBaseDataContainer) || interfaceType is IBaseDataContainer)
                                    {
                                        var container = (field.GetValue(target) as IBaseDataContainer);
                                        if (container != null)
                                        {
                                            // A nested container becomes its own holder, so its
                                            // notifiers call its own SendData rather than the
                                            // outer target's.
                                            BindToComdriver(container);
                                        }
                                
                                    }  
                            // Bind Dictionary-type data if we find any

                                    if (interfaceType == typeof(ICollection) || interfaceType is ICollection)
                                    {

                                        // A null field value passes the cast and is skipped by the
                                        // null check below.
                                        var collection = ((ICollection)field.GetValue(target));
                                        if (! object.ReferenceEquals(collection, null))
                                        {
                                            var elements = new object[collection.Count];
                                            collection.CopyTo(elements, 0);

                                            // Each element has its own try, so a failing element
                                            // is skipped and the loop moves on to the next.
                                            foreach (var collected in collection)
                                            {
                                                try
                                                {
                                                    if (!object.ReferenceEquals(null, collected))
                                                    {
                                                        // Dictionary entries are recognised only by exact
                                                        // type: KeyValuePair<int, IBaseDataContainer> or
                                                        // KeyValuePair<int, INotifiedDataChange>. Pairs with
                                                        // any other type arguments fall to the last branch.
                                                        if(collected.GetType() == typeof(KeyValuePair<int, IBaseDataContainer>))
                                                        {
                                                            var containerEntry = (KeyValuePair<int, IBaseDataContainer>)collected;
                                                            try
                                                            {
                                                                BindToComdriver(containerEntry.Value);
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                        else if(collected.GetType() == typeof( KeyValuePair<int, INotifiedDataChange>))
                                                        {
                                                            var notifierEntry = (KeyValuePair<int, INotifiedDataChange>)collected;
                                                            INotifiedDataChange valueNotifier = notifierEntry.Value;
                                                            // A null value in the pair throws here, and the
                                                            // per-element catch turns that into a skip.
                                                            valueNotifier.PropertyChanged += (o, e) => target.SendData();
                                                        }
                                                        else
                                                        {
                                                            // Plain elements are tested against both interfaces
                                                            // on their own. An element implementing both is
                                                            // bound recursively and also gets a handler that
                                                            // sends the outer target.
                                                            var collectedContainer = collected as IBaseDataContainer;

                                                            var collectedNotifier = collected as INotifiedDataChange;
                                                            if (collectedContainer != null)
                                                            {
                                                                BindToComdriver(collectedContainer);
                                                            }
                                                            if (collectedNotifier != null)
                                                            {
                                                                collectedNotifier.PropertyChanged += (o, e) => target.SendData();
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


                                var array = (field.GetValue(target) as object[]);
                                foreach (var element in array)
                                {
                                    var elementContainer = element as IBaseDataContainer;
                                    if (elementContainer != null)
                                    {
                                        BindToComdriver(elementContainer);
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
