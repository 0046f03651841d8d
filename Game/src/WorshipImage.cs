using System;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
public class WorshipImage {
		public string source;
}
