/*
 * Declares integer cinema ids and five key constants as public class members, with no methods or
 * state.
 */
using UnityEngine;
public class CinemaConstant
{
	/// <summary>
	/// The SINGLEWIN ids here and the CINEMA ids below together use each number from 0 to 20
	/// exactly once. They are static fields rather than const, so they can be reassigned at run
	/// time and cannot be used as switch case labels.
	/// </summary>
	public static int CINEMA_SINGLEWIN_CINEMA0 =0;
	
	public static int CINEMA_SINGLEWIN_CINEMA1 =1;
	
	public static int CINEMA_SINGLEWIN_CINEMA2 =2;
	
	public static int CINEMA_SINGLEWIN_CINEMA3 =3;
	
	public static int CINEMA_SINGLEWIN_CINEMA4 =4;
	
	public static int CINEMA_SINGLEWIN_CINEMA5 =5;
	
	public static int CINEMA_SINGLEWIN_CINEMA6 =6;
	
	
	public static int CINEMA_SINGLEWIN_CINEMA9 =9;
	
	public static int CINEMA_SINGLEWIN_CINEMA17 =17;
	public static int CINEMA_SINGLEWIN_CINEMA18 =18;
	
	public static int CINEMA_SINGLEWIN_CINEMA19 =19;
	
	public static int CINEMA_SINGLEWIN_CINEMA20 =20;

	
	public static int CINEMA_CINEMA =7;
	
	public static int CINEMA_CINEMA1=8;
	
	public static int CINEMA_CINEMA2=10;
	
	public static int CINEMA_CINEMA3 =11;
	
	public static int CINEMA_CINEMA4 =12;
	
	
	public static int CINEMA_CINEMA5 =13;
	
	public static int CINEMA_CINEMA6 =14;
	
	public static int CINEMA_CINEMA7 =15;
	
	public static int CINEMA_CINEMA8 =16;
	
	/// <summary>
	/// These const keys run 0 to 4, a separate set that shares its values with the first cinema
	/// ids.
	/// </summary>
	public const int m_cinemaKey0 =0;
	
	public const int m_cinemaKey1 =1;
	
	public const int m_cinemaKey2 =2;
	
	public const int m_cinemaKey3 =3;
	
	public const int m_cinemaKey4 =4;
	
	
}
