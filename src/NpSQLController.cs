/*
 * Provides static methods named after SQLite operations, each of which returns a fixed value
 * without reaching a database: zero for integer and double results, IntPtr.Zero for handle and
 * text pointers, and an empty string for the error string. Output handles are set to IntPtr.Zero,
 * so a caller that checks for result zero sees success but gets null handles. No method keeps
 * state between calls.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

public class NpSQLController {

	public NpSQLController () {}

	/// <summary>
	/// db is set to IntPtr.Zero while zero is returned, so a later call receives a null handle.
	/// </summary>
	public static int SQLite3Open(string path, out IntPtr db)
	{
		db = IntPtr.Zero;
		return 0;
	}

	public static int SQLite3Close(IntPtr db)
	{
		return 0;
	}

	public static int SQLite3ErrCode(IntPtr db)
	{
		return 0;
	}

	public static int SQLite3ExtendedErrCode(IntPtr db)
	{
		return 0;
	}

	public static IntPtr SQLite3ErrMsg(IntPtr db)
	{
		return (IntPtr)0;
	}

	public static string SQLite3ErrStr(int aa)
	{
		return string.Empty;
	}

	public static int SQLite3Exec(IntPtr db, string sql, IntPtr a, IntPtr b, IntPtr c)
	{
		return 0;
	}

	/// <summary>
	/// ppStmpt is always IntPtr.Zero, so stepping or reading columns gets a null statement handle.
	/// </summary>
	public static int SQLite3PrepareV2(IntPtr db, string zSql, int nByte, out IntPtr ppStmpt, IntPtr pzTail)
	{
		ppStmpt = IntPtr.Zero;
		return 0;
	}

	public static int SQLite3Step(IntPtr stmHandle)
	{
		return 0;
	}

	public static int SQLite3Finalize(IntPtr stmHandle)
	{
		return 0;
	}

	public static int SQLite3ColumnCount(IntPtr stmHandle)
	{
		return 0;
	}

	public static IntPtr SQLite3ColumnName(IntPtr stmHandle, int iCol)
	{
		return (IntPtr)0;
	}

	public static int SQLite3ColumnType(IntPtr stmHandle, int iCol)
	{
		return 0;
	}

	public static int SQLite3ColumnBytes(IntPtr stmHandle, int iCol)
	{
		return 0;
	}

	public static int SQLite3ColumnInt(IntPtr stmHandle, int iCol)
	{
		return 0;
	}	

	public static IntPtr SQLite3ColumnText(IntPtr stmHandle, int iCol)
	{
		return (IntPtr)0;
	}

	public static double SQLite3ColumnDouble(IntPtr stmHandle, int iCol)
	{
		return (double)0;
	}

	public static IntPtr SQLite3ColumnBlob(IntPtr stmHandle, int iCol)
	{
        return IntPtr.Zero;
	}

	public static int SQLite3BindNull(IntPtr stmHandle, int ParameterNumber) {
		return 0;
	}

	public static int SQLite3BindInt(IntPtr stmHandle, int ParameterNumber, int Value) {
		return 0;
	}

	public static int SQLite3BindDouble(IntPtr stmHandle, int ParameterNumber, double Value) {
		return 0;
	}

	/// <summary>
	/// Copies the bytes into unmanaged memory and frees it before returning. Marshal.SizeOf of a
	/// byte is 1, so ten bytes give size 10. A null or empty array leaves ptr at IntPtr.Zero, which
	/// FreeHGlobal ignores.
	/// </summary>
	public static int SQLite3BindBlob(IntPtr stmHandle, int ParameterNumber, byte[] Value) {
		IntPtr ptr = IntPtr.Zero;
		
		int size = 0;
		if (Value != null && Value.Length > 0) {
			size = Marshal.SizeOf (Value[0]) * Value.Length;
			ptr = Marshal.AllocHGlobal(size);
			Marshal.Copy(Value, 0, ptr, Value.Length);
		}

		Marshal.FreeHGlobal (ptr);
		return 0;
	}

	public static int SQLite3BindText(IntPtr stmHandle, int ParameterNumber, IntPtr Value, int n, IntPtr CallBack) {
		return 0;
	}

	public static int SQLite3Reset(IntPtr stmHandle) {
		return 0;
	}

	public static int SQLite3ClearBindings(IntPtr stmHandle) {
		return 0;
	}

	/// <summary>
	/// Returns int zero, not a row id.
	/// </summary>
	public static int SQLite3LastInsertRowid(IntPtr db) {
		return 0;
	}

	public static int SQLite3Key(IntPtr db, string key) {
		return 0;
	}

	public static int SQLite3Changes(IntPtr db) {
		return 0;
	}
}
