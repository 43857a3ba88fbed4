/*
 * Exercises NpLocalDbController's SQLite-style helpers (executeSql, insertOrReplace,
 * selectRow/selectRows, tableExists, getPrimaryKeyName) on a database inside a fresh temporary
 * save folder. NewSaveFolder resets the engine host, points both of its folders at the new
 * directory and closes any open connection, so each test's first call works on a new file. Every
 * test closes the connection at the end. The tests cover a null column value, replacement by
 * primary key, and tables without a key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class LocalDbTests
{
	[Fact]
	public void ARowWithANullValueIsStored()
	{
		NewSaveFolder();

		NpLocalDbController.executeSql("CREATE TABLE IF NOT EXISTS name_t( id int primary key, name text )");
		// A null value for the text column still stores the row; a positive return means it was
		// written.
		Assert.True(NpLocalDbController.insertOrReplace("name_t", new Dictionary<string, object> { { "id", 1 }, { "name", null } }) > 0);
		Assert.Single(NpLocalDbController.selectRows("name_t", new List<string> { "id" }));
		NpLocalDbController.closeConnection();
	}

	[Fact]
	public void StoredRowReadsBackFromTheDatabaseFile()
	{
		string dir = NewSaveFolder();

		NpLocalDbController.executeSql("CREATE TABLE IF NOT EXISTS battle_t( id text primary key, type int, game blob )");
		Assert.True(NpLocalDbController.tableExists("battle_t"));
		// The id contains a quote, so the value has to survive as data rather than break the
		// statement.
		NpLocalDbController.insertOrReplace("battle_t", new Dictionary<string, object> { { "id", "a'1" }, { "type", 1 }, { "game", new byte[] { 1, 2 } } });
		// The same primary key replaces the first row: afterwards there is one row, with type 2
		// and game {3}.
		Assert.True(NpLocalDbController.insertOrReplace("battle_t", new Dictionary<string, object> { { "id", "a'1" }, { "type", 2 }, { "game", new byte[] { 3 } } }) > 0);

		Dictionary<string, object> row = NpLocalDbController.selectRow("battle_t", new List<string> { "*" }, new Dictionary<string, object> { { "id", "a'1" } });
		Assert.Equal(2, (int)row["type"]);
		Assert.Equal(new byte[] { 3 }, (byte[])row["game"]);
		Assert.Single(NpLocalDbController.selectRows("battle_t", new List<string> { "id", "type" }));
		Assert.Equal("id", NpLocalDbController.getPrimaryKeyName("battle_t"));
		NpLocalDbController.closeConnection();
		// The database file is named neptune.db and lies directly in the configured folder.
		Assert.True(File.Exists(Path.Combine(dir, "neptune.db")));
	}

	[Fact]
	public void RowsOfATableWithoutPrimaryKeyAreListed()
	{
		NewSaveFolder();

		NpLocalDbController.executeSql("CREATE TABLE IF NOT EXISTS log_t( name text, type int )");
		NpLocalDbController.insertOrReplace("log_t", new Dictionary<string, object> { { "name", "a" }, { "type", 1 } });
		NpLocalDbController.insertOrReplace("log_t", new Dictionary<string, object> { { "name", "b" }, { "type", 2 } });
		// Without a primary key nothing gets replaced, so both inserts remain as two rows.
		Assert.Equal(2, NpLocalDbController.selectRows("log_t", new List<string> { "name", "type" }).Count);
		NpLocalDbController.closeConnection();
	}

	// an empty save folder for the engine, with no database connection open
	static string NewSaveFolder()
	{
		// A GUID in N format gives each test its own folder.
		string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "localdb-tests-" + Guid.NewGuid().ToString("N"))).FullName;
		EngineHost.Reset();
		EngineHost.Configure(dir, dir);
		// Closes any connection left by an earlier test, so no connection stays open on another
		// folder's file.
		NpLocalDbController.closeConnection();
		return dir;
	}
}
