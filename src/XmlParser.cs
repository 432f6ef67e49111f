using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads and writes rows of a data class as XML: a root element, then one element a row named after
/// the class, with one attribute a public property.
/// </summary>
public static class XmlParser {

	/// <summary>
	/// Reads from a Resources path, or from a file path when fromFile is true. A missing file gives
	/// an empty list.
	/// </summary>
	public static List<T> Read<T>(string path, bool fromFile, bool option1, bool option2) where T : new() {
		List<T> rows = new List<T>();
		string text = null;
		if (fromFile) {
			if (File.Exists(path)) {
				text = File.ReadAllText(path);
			}
		}
		else {
			TextAsset asset = Resources.Load<TextAsset>(path);
			if (asset != null) {
				text = asset.text;
			}
		}

		if (text == null) {
			Debug.LogError("XmlParser: not found " + path);
			return rows;
		}

		XmlDocument doc = new XmlDocument();
		doc.LoadXml(text);
		foreach (XmlNode node in doc.DocumentElement.ChildNodes) {
			if (node.NodeType != XmlNodeType.Element || node.Name != typeof(T).Name) {
				continue;
			}

			T row = new T();
			foreach (XmlAttribute attribute in node.Attributes) {
				PropertyInfo property = typeof(T).GetProperty(attribute.Name);
				if (property != null && property.CanWrite) {
					property.SetValue(row, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
				}
			}
			rows.Add(row);
		}
		return rows;
	}

	/// <summary>
	/// Replaces the file when overwrite is true, or adds the rows after the ones it holds.
	/// </summary>
	public static void Write<T>(List<T> rows, string path, bool overwrite, bool option1, bool option2, bool option3) where T : new() {
		List<T> all = overwrite ? new List<T>() : Read<T>(path, true, false, false);
		all.AddRange(rows);

		XmlDocument doc = new XmlDocument();
		XmlElement root = doc.CreateElement(typeof(T).Name + "List");
		doc.AppendChild(root);
		foreach (T row in all) {
			XmlElement element = doc.CreateElement(typeof(T).Name);
			foreach (PropertyInfo property in typeof(T).GetProperties()) {
				if (!property.CanRead || !property.CanWrite) {
					continue;
				}
				string value;
				try {
					value = Convert.ToString(property.GetValue(row), CultureInfo.InvariantCulture);
				}
				catch (TargetInvocationException) {
					continue;	// an unset number
				}
				element.SetAttribute(property.Name, value);
			}
			root.AppendChild(element);
		}

		string dir = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(dir)) {
			Directory.CreateDirectory(dir);
		}
		doc.Save(path);
	}
}
