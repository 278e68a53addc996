/*
 * Two checks drive engine classes directly. ParseClass logs in, fetches one record and runs a
 * filtered list against a ParseStandInServer on a local port, which serves the users and Score
 * records in Data. CombineChildren merges two child meshes under one root. Await pumps engine
 * frames until a request reports it is done.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Jobs 32 and 33: the Parse records and the mesh combining, through the first commit's own classes.
public class ServiceTests
{
	const string Data = "{\"users\":[{\"objectId\":\"u1\",\"username\":\"frog\",\"password\":\"flies\"}]," +
		"\"classes\":{\"Score\":[{\"objectId\":\"s1\",\"score\":1250},{\"objectId\":\"s2\",\"score\":830}]}}";

	/// <summary>
	/// Each try steps the engine once and sleeps 10 ms, up to 500 tries, then fails the test if
	/// isDone is still false. The same result object is returned so the checks can read it.
	/// </summary>
	static T Await<T>(T result, Func<T, bool> isDone)
	{
		for (int i = 0; i < 500 && !isDone(result); i++) { Engine.Step(); System.Threading.Thread.Sleep(10); }
		Assert.True(isDone(result));
		return result;
	}

	[Fact]
	public void ParseClassLogsInGetsAndListsAgainstTheServer()
	{
		Engine.Reset();
		string file = Path.GetTempFileName();
		File.WriteAllText(file, Data);
		var server = new ParseStandInServer(file, "http://127.0.0.1:18765/");
		server.Start();
		// PARSE_URL is set to the address the server listens on, and the finally block stops the
		// server even when an assertion throws.
		Environment.SetEnvironmentVariable("PARSE_URL", "http://127.0.0.1:18765/");
		try
		{
			var login = Await(ParseClass.Authenticate("frog", "flies"), r => r.isDone);
			Assert.Null(login.error);
			Assert.False(string.IsNullOrEmpty(UniParse.Instance.sessionToken));

			var wrong = Await(ParseClass.Authenticate("frog", "toads"), r => r.isDone);
			Assert.NotNull(wrong.error);

			var scores = new ParseClass("/classes/Score");
			var one = Await(scores.Get("s2"), r => r.isDone);
			Assert.Equal(830.0, one.json["score"]);

			// Of the two Score records only s1 (1250) is above 1000, so the $gt filter must leave
			// exactly one item.
			var list = Await(scores.List("where={\"score\":{\"$gt\":1000}}"), r => r.isDone);
			Assert.Single(list.items);
			Assert.Equal("s1", list.items[0].json["objectId"]);
		}
		finally { server.Stop(); }
	}

	[Fact]
	public void CombineChildrenMergesTwoChildMeshesIntoOne()
	{
		Engine.Reset();
		var root = new GameObject("Root");
		var material = new Material();
		var children = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			var child = children[i] = new GameObject("Child" + i);
			child.transform.parent = root.transform;
			child.transform.position = new Vector3(10 * i, 0, 0);
			var mesh = new Mesh();
			mesh.vertices = new[] { Vector3.zero, Vector3.right, Vector3.up };
			mesh.normals = new[] { Vector3.forward, Vector3.forward, Vector3.forward };
			mesh.uv = new[] { Vector2.zero, new Vector2(1, 0), new Vector2(0, 1) };
			mesh.triangles = new[] { 0, 1, 2 };
			((MeshFilter)child.AddComponent(typeof(MeshFilter))).sharedMesh = mesh;
			((Renderer)child.AddComponent(typeof(MeshRenderer))).sharedMaterial = material;
		}
		root.AddComponent(typeof(CombineChildren));
		Engine.Step();

		var combined = ((MeshFilter)root.GetComponent(typeof(MeshFilter))).mesh;
		Assert.Equal(6, combined.vertices.Length);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, combined.triangles);
		// Child1 sits at x=10, so its second vertex, Vector3.right, becomes index 4 overall and
		// lands at (11,0,0) once placed in root space.
		Assert.Equal(new Vector3(11, 0, 0), combined.vertices[4]);
		Assert.False(children[0].renderer.enabled);
		Assert.True(root.renderer.enabled);
	}
}
