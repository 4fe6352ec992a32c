// Stands in for Unity's coroutines (Coroutine, YieldInstruction, WaitForSeconds) and WWW (file:// and jar:file:// URLs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal object waitingFor;
		internal int yieldFrame;
		internal double resumeAt;
		internal bool done;
	}

	// reads file://PATH, or jar:file://ARCHIVE!/ENTRY from a zip (an Android package) or a folder, at once
	public sealed class WWW
	{
		public readonly string url;
		private readonly byte[] data = new byte[0];
		private readonly string failure;

		public WWW(string url)
		{
			this.url = url;
			try {
				if (url.StartsWith("jar:file://")) {
					string rest = url.Substring("jar:file://".Length);
					int bang = rest.IndexOf("!/");
					string archive = Uri.UnescapeDataString(rest.Substring(0, bang)), entry = rest.Substring(bang + 2);
					if (Directory.Exists(archive))
						data = File.ReadAllBytes(Path.Combine(archive, entry));
					else
						using (ZipArchive zip = ZipFile.OpenRead(archive)) {
							ZipArchiveEntry e = zip.GetEntry(entry);
							if (e == null)
								throw new FileNotFoundException("no " + entry + " in " + archive);
							using (Stream s = e.Open())
							using (MemoryStream m = new MemoryStream()) {
								s.CopyTo(m);
								data = m.ToArray();
							}
						}
				} else if (url.StartsWith("file://"))
					data = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring("file://".Length)));
				else
					failure = "unsupported URL (no network here): " + url;
			} catch (Exception e) {
				failure = e.Message;
			}
		}

		public byte[] bytes { get { return data; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
		public string error { get { return failure; } }
	}

	// The running coroutines, stepped once a frame after Update.
	internal static class Coroutines
	{
		private static readonly List<Coroutine> running = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.routines.Push(routine);
			Advance(co);
			if (!co.done)
				running.Add(co);
			return co;
		}

		internal static void Step()
		{
			foreach (Coroutine co in running.ToArray()) {
				if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy)
					co.done = true;
				else if (Ready(co))
					Advance(co);
			}
			running.RemoveAll(co => co.done);
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running)
				if (ReferenceEquals(co.owner, owner))
					co.done = true;
		}

		internal static void Clear()
		{
			running.Clear();
		}

		private static bool Ready(Coroutine co)
		{
			if (co.waitingFor is Coroutine)
				return ((Coroutine)co.waitingFor).done;
			if (Engine.frameCount <= co.yieldFrame)
				return false;
			// Any yielded value other than a Coroutine or a WaitForSeconds, a WWW included,
			// resumes the coroutine on the next frame. Unity holds a coroutine that yields a WWW
			// until its download ends, but here the constructor has already read the data.
			return !(co.waitingFor is WaitForSeconds) || Engine.time >= co.resumeAt;
		}

		// runs the routine to its next yield; a yielded IEnumerator runs nested, in its place
		private static void Advance(Coroutine co)
		{
			while (true) {
				IEnumerator top = co.routines.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					co.done = true;
					Messages.Report(e);
					return;
				}
				if (!more) {
					co.routines.Pop();
					if (co.routines.Count == 0) {
						co.done = true;
						// one waiting for this coroutine goes on at once
						foreach (Coroutine waiting in running.ToArray())
							if (waiting.waitingFor == co && !waiting.done && waiting.owner && waiting.owner.gameObject.activeInHierarchy)
								Advance(waiting);
						return;
					}
					continue;
				}
				if (top.Current is IEnumerator) {
					co.routines.Push((IEnumerator)top.Current);
					continue;
				}
				co.waitingFor = top.Current;
				co.yieldFrame = Engine.frameCount;
				if (co.waitingFor is WaitForSeconds)
					co.resumeAt = Engine.time + ((WaitForSeconds)co.waitingFor).seconds;
				return;
			}
		}
	}
}
