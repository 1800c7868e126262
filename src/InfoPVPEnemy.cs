/*
 * Plain data holder for one PVP opponent; the constructor copies its six arguments into the
 * matching public fields.
 */
using UnityEngine;

public class InfoPVPEnemy {
	public string UseID;
	public string Usename;
	public int Rank;
	public int Power;
	public int Level;
	public string Country;

	public InfoPVPEnemy(string UseID,string Usename,int Rank,int Power,int Level,string Country){

		this.UseID = UseID;
		this.Usename = Usename;
		this.Rank = Rank;
		this.Power = Power;
		this.Level = Level;
		this.Country = Country;
	}
}
