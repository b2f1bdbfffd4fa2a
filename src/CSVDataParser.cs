using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The data tables in data/ beside the program: data/TABLE.csv, first line ID then the column names,
/// each other line the row id then its integers. Each table is read once.
/// </summary>
public class CSVDataParser
{
	public static readonly CSVDataParser Instance = new CSVDataParser();

	private Dictionary<string , Dictionary<long , Dictionary<string , long>>> m_Tables = new Dictionary<string , Dictionary<long , Dictionary<string , long>>>();

	//테이블, 행, 열, 칸이 없으면 0
	public long GetCSVIntData( string table , string column , long id )
	{
		Dictionary<long , Dictionary<string , long>> rows;
		if ( m_Tables.TryGetValue( table , out rows ) == false )
		{
			rows = LoadTable( table );
			m_Tables[ table ] = rows;
		}
		Dictionary<string , long> row;
		long value = 0;
		if ( rows.TryGetValue( id , out row ) )
			row.TryGetValue( column , out value );
		return value;
	}

	//1: 강화 및 재료 가능, 2: 강화만 가능, 0: 불가
	public bool Check_ReqMix_Commander( long tid )
	{
		return GetCSVIntData( "Commander2" , "CMD_REQ_MIX_1" , tid ) > 0;
	}

	private Dictionary<long , Dictionary<string , long>> LoadTable( string table )
	{
		Dictionary<long , Dictionary<string , long>> rows = new Dictionary<long , Dictionary<string , long>>();
		string path = Path.Combine( AppContext.BaseDirectory , "data" , table + ".csv" );
		if ( File.Exists( path ) == false )
			return rows;
		string[] lines = File.ReadAllLines( path );
		string[] columns = lines[ 0 ].Split( ',' );
		for ( int i = 1 ; i < lines.Length ; i++ )
		{
			string[] cells = lines[ i ].Split( ',' );
			Dictionary<string , long> row = new Dictionary<string , long>();
			for ( int j = 1 ; j < cells.Length && j < columns.Length ; j++ )
			{
				long value;
				if ( long.TryParse( cells[ j ] , out value ) )
					row[ columns[ j ] ] = value;
			}
			rows[ long.Parse( cells[ 0 ] ) ] = row;
		}
		return rows;
	}
}
