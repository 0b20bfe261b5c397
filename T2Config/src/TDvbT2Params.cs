/*
 * Extends the component parameters with a list of FEF components, each a full TDvbT2CompParams of
 * its own. Every operation does the base work first and then handles the list: copying, comparing,
 * reading XML and writing XML. The list keeps components in XML order, and Equals and ToXmlParams
 * both rely on that order.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace T2Config
{
	public class TDvbT2Params : T2Config.TDvbT2CompParams
	{
		/// <summary>
		/// ArrayList of TDvbT2CompParams; construction, op_Assign and the XML reader each leave it
		/// as a new list.
		/// </summary>
		private System.Collections.ArrayList m_fefComponents;

		public System.Collections.ArrayList FefComponents
		{
			get { return m_fefComponents; }
			set { m_fefComponents = value; }
		}

		/// <summary>
		/// The base constructor has already applied the base defaults. This calls the private
		/// SetDefault, which applies them again and creates the empty FEF component list.
		/// </summary>
		public TDvbT2Params()
		{
			SetDefault();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public TDvbT2Params op_Assign(T2Config.TDvbT2Params @params)
		{
			if (this == @params) {
				return this;
			}
			// The base copy handles the shared settings. Each FEF component is then copied into a
			// new object, so the two objects share no components.
			base.op_Assign(@params);
			m_fefComponents = new System.Collections.ArrayList();
			int i = 0;
			if (0 < @params.m_fefComponents.Count) {
				do {
					T2Config.TDvbT2CompParams component = new T2Config.TDvbT2CompParams();
					component.op_Assign((T2Config.TDvbT2CompParams)@params.m_fefComponents[i]);
					m_fefComponents.Add(component);
					i++;
				} while (i < @params.m_fefComponents.Count);
			}
			return this;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public bool Equals(T2Config.TDvbT2Params config)
		{
			// The base settings must match before the components are compared pairwise by
			// position.
			if (!base.Equals(config)) {
				return false;
			}
			if (m_fefComponents.Count != config.m_fefComponents.Count) {
				return false;
			}
			int i = 0;
			if (0 < config.m_fefComponents.Count) {
				do {
					T2Config.TDvbT2CompParams component = (T2Config.TDvbT2CompParams)m_fefComponents[i];
					T2Config.TDvbT2CompParams otherComponent = (T2Config.TDvbT2CompParams)config.m_fefComponents[i];
					if (!component.Equals(otherComponent)) {
						return false;
					}
					i++;
				} while (i < config.m_fefComponents.Count);
			}
			return true;
		}

		private void SetDefault()
		{
			base.SetDefault();
			m_fefComponents = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Reads the main parameters through the base reader, then each FefComponent entry through
		/// the component reader, which also takes that component's start time.
		/// </summary>
		public void FromXmlParams(T2Config.ModulationParametersDvbT2 extParams)
		{
			base.FromXmlParams(extParams);
			m_fefComponents = new System.Collections.ArrayList();
			int i = 0;
			if (0 < extParams.FefComponent.Count) {
				do {
					T2Config.TDvbT2CompParams component = new T2Config.TDvbT2CompParams();
					component.FromXmlParams(extParams.FefComponent[i]);
					m_fefComponents.Add(component);
					i++;
				} while (i < extParams.FefComponent.Count);
			}
		}

		/// <summary>
		/// Starts from the base XML object and appends each component's FEF component XML in list
		/// order.
		/// </summary>
		public T2Config.ModulationParametersDvbT2 ToXmlParams()
		{
			T2Config.ModulationParametersDvbT2 modulationParametersDvbT2 = base.ToXmlParams();
			int i = 0;
			if (0 < m_fefComponents.Count) {
				do {
					T2Config.TDvbT2CompParams component = (T2Config.TDvbT2CompParams)m_fefComponents[i];
					modulationParametersDvbT2.FefComponent.Add(component.ToXmlFefComponent());
					i++;
				} while (i < m_fefComponents.Count);
			}
			return modulationParametersDvbT2;
		}
	}
}
