/*
 * Keeps a pool of Windows Forms keyed by string id and creates a form on demand when its id is
 * missing or its form was disposed. GetForm<T> is the entry point: it reuses a live form, or drops
 * the stale entry and stores a new T built by its parameterless constructor. The other methods act
 * on the pooled forms by type: they set or read TopMost, close forms, rebind bound forms, and
 * remove every id that holds a given form.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Configuration.Install;
using System.Security.Principal;
namespace Tools {
	[Serializable()]
		public class FormsPool {
		public int FormCount {
			get {
				return formPool.Count;
			}
		}
		/// <summary>
		/// Clearing TopMost also sends each matching form to the back of the z-order.
		/// </summary>
		public void FormTopMostSetter<T> (bool TopMost)
		where T : Form
		{
			Form f;
			foreach (string id in formPool.Keys) {
				if (formPool[id] is T) {
					f = formPool[id] as T;
					f.TopMost = TopMost;
					if (!TopMost) {
						f.SendToBack();
					}
				}
			}
		}
		/// <summary>
		/// Returns ids rather than forms, and an empty collection when no T form is topmost.
		/// </summary>
		public System.Collections.ObjectModel.Collection<string> TopMostFormFinder<T> ()
		where T : Form
		{
			System.Collections.ObjectModel.Collection<string> res = new System.Collections.ObjectModel.Collection<string>();
			Form f;
			foreach (string id in formPool.Keys) {
				f = formPool[id] as T;
				if ((f != null) && (f.TopMost)) {
					res.Add(id);
				}
			}
			return res;
		}
		public void CloseAll<T> ()
		where T : Form
		{
			System.Collections.ObjectModel.Collection<string> ids = new System.Collections.ObjectModel.Collection<string>();
			// close all form
			foreach (string id in formPool.Keys) {
				if (formPool[id] as T != null) {
					ids.Add(id);
				} 
			}
			// Keys are copied into ids first because Close can raise events that remove the form
			// from the pool, and changing the dictionary while enumerating its keys would throw.
			foreach (string id in ids) {
				formPool[id].Close();
			}
		}
		[field: NonSerializedAttribute()]
		private Dictionary<string, Form> formPool = new Dictionary<string, Form>();
		public Form GetForm(string form_id)
		{
			return GetForm<Form>(form_id);
		}
		public bool Contains(string form_id)
		{
			return formPool.ContainsKey(form_id);
		}
		public bool Contains(Form f)
		{
			return formPool.ContainsValue(f);
		}
				/// <summary>
				/// Ids are gathered first because removing keys while enumerating them would throw,
				/// and a form stored under several ids loses all of them.
				/// </summary>
				public void Remove(Form f) {
			System.Collections.ObjectModel.Collection<string> ids = new System.Collections.ObjectModel.Collection<string>();
			foreach (string id in formPool.Keys) {
				if (formPool[id] == f) {
					ids.Add(id);
				}
			}
			foreach (string id in ids) {
				formPool.Remove(id);
			}
		}
		public void BindBoundForms() {
			Engineer.BoundForm bf;
			foreach (Form f in formPool.Values) {
				bf = f as Engineer.BoundForm;
				if (bf != null) {
					bf.Rebind();
				}
			}
		}
		public formType GetForm<formType>(string form_id)
		where formType : Form
		{
			// formPool is left out of serialization, so after deserialization it is null and is
			// rebuilt here.
			if (formPool == null) {
				formPool = new Dictionary<string, Form>();
			}
			if (formPool.ContainsKey(form_id)) {
				// A null or disposed entry, such as a closed form, is discarded so that a fresh
				// instance is built below.
				if ((formPool != null) && (formPool[form_id] != null) && (!formPool[form_id].IsDisposed)) {
					// If the stored form is not a formType, this returns null and does not create
					// a new form.
					return formPool[form_id] as formType;
				} 
				else {
					formPool.Remove(form_id);
				}
			}
			formType f = null;
			// Creation failures are swallowed, so the caller gets null and nothing is stored.
			try {
				f = Activator.CreateInstance<formType>();
				if (formPool.ContainsKey(form_id)) {
					formPool.Remove(form_id);
				}
				formPool.Add(form_id, f);
			} 
			catch (Exception) {
			}
			return f;
		}
	}
}
