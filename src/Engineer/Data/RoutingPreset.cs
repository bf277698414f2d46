/*
 * Holds one routing preset: gain nodes for the output-by-input matrix, per-channel input gain
 * nodes, and bass creator data. Nodes are created on first lookup and cached by integer key, so
 * repeated calls with the same key return the same node. SendData pushes the matrix nodes and the
 * bass creator data. UnHook releases the input and matrix nodes. Clone copies all three parts into
 * a new preset.
 */
using System;
using System.Runtime.Remoting.Contexts;
using Engineer.Data.Engineer;
using Engineer.Tools;
using Engineer.Data.ValueTypes;
using Engineer.Data.OutputData;
using Engineer.Data.General;
using Torvora.Engineer;

namespace Engineer.Data {
	[Serializable]
	public class RoutingPreset : IBaseDataContainer, ICloneable {

		public void Paste(IBaseDataContainer data) {
			throw new Exception("Paste not supported for presets");
		}

		private IndexedBaseDataCollection _matrixNodes = new IndexedBaseDataCollection();
		private IndexedBaseDataCollection _inputNodes = new IndexedBaseDataCollection();
		private BassCreatorData _bcrdata = new BassCreatorData();

		public BassCreatorData _basscreatorData {
			get {
				ToolBox.GetOrCreate<BassCreatorData>(ref _bcrdata);
				return _bcrdata;
			}
			set {
				_bcrdata = value;
			}
		}

		public bool IsSlave {
			get { return false; }
			set { throw new Exception("Datapool cannot be enslaved"); }
		}

		/// <summary>
		/// Each output takes a row of 12 slots, so output 2 with input 5 gives index 29.
		/// </summary>
		public GainNode MatrixNode818(int outputNr, int inputNr) {
			int index = inputNr + outputNr * 12; //12 console signals
			return MatrixNode(index);
		}
		public GainNode MatrixNode418(int output, int input) {
			// Input 4 becomes 8 and input 7 becomes 11, so 818 inputs 4 to 7 cannot be reached
			// through this method.
			if(input>3) //skipping the unniverse inputs
				input += 4;
			return MatrixNode818(output, input);
		}

		public GainNode MatrixNode(int index) {
			if(_matrixNodes.ContainsKey(index)) {
				return _matrixNodes[index] as GainNode;
			}
			GainNode newGainNode = new GainNode(index);

			// Decodes the index back into its pair, so 29 gives input 5 and output 2.
			int rem = index % 12;
			int outputnr =(index-rem)/12;
			newGainNode.inputnr = rem;
			newGainNode.outputnr = outputnr;
			_matrixNodes.Add(index, newGainNode);
			return newGainNode;
		}

		public enum DspEffect{
			Engineer = 0x70,
			BassCreator=0x78
		}

		public GainNode InputNode(int inputchannel, DspEffect effect) {
			// The key is the enum value plus the channel, so Engineer with channel 2 gives key
			// 0x72.
			return InputNode((int)effect+inputchannel);
		}

		public GainNode InputNode(int i) {
			if(_inputNodes.ContainsKey(i)) {
				return _inputNodes[i] as GainNode;
			}
			GainNode newGainNode = new GainNode(i);
			_inputNodes.Add(i, newGainNode);
			return newGainNode;
		}

		public void SendData() {
			foreach(GainNode node in _matrixNodes.Values) {
				node.SendData();
			}
			// Uses the property rather than the field, so the getter's GetOrCreate call runs
			// before sending.
			_basscreatorData.SendData();
		}

		public void UnHook() {
			foreach(GainNode node in _inputNodes.Values) {
				node.UnHook();
			}
			foreach(GainNode node in _matrixNodes.Values) {
				node.UnHook();
			}
		}

		public string Name {
			get { throw new Exception("The method or operation is not implemented."); }
		}

		#region ICloneable Members

		public object Clone() {
			return new RoutingPreset {
				_inputNodes = _inputNodes.Clone() as IndexedBaseDataCollection,
				_matrixNodes = _matrixNodes.Clone() as IndexedBaseDataCollection,
				_bcrdata = _basscreatorData.Clone() as BassCreatorData
			};
		}

		#endregion

		public void BindToComdriver() {
			ComBinding.BindToComdriver(this);
		}
	}
}
