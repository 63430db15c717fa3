/*
 * Base class for the filters shown in two list boxes. Every subclass answers applyFilter for a
 * world, and by default an artifact or fleet is judged by the world it sits at. populateFilters
 * builds a fresh set of instances for the current game type and puts the owner-based filters in
 * their own list box. It also replaces the shared current-information and ring filters on the
 * form. ToString supplies each entry's list box text.
 */
using System;
using System.Windows.Forms;

namespace GarroVex
{
	/// <summary>
	/// Filter base class. Each filter class will implement its own filtering logic (applyFilter)
	/// and print method (toString())
	/// </summary>
	public abstract class Filter
	{
		public Filter()
		{
		}

		public abstract bool applyFilter(World world);

		/// <summary>
		/// A subclass overrides this when an artifact needs its own test; otherwise the artifact
		/// takes its world's result.
		/// </summary>
		public virtual bool applyFilter(Artifact artifact)
		{
			return applyFilter(artifact.World);
		}

		public virtual bool applyFilter(Fleet fleet)
		{
			return applyFilter(fleet.World);
		}

		public abstract override String ToString();

		public virtual bool isRingFilter()
		{
			return false;
		}

		public virtual bool isOwnerFilter()
		{
			return false;
		}

		public static void populateFilters(ListBox filterListBox, ListBox byOwnerFiltersListBox)
		{
			// New instances are created on every call, so their own game-type fields read the same
			// current game, and calling this again after the game type changes rebuilds both lists
			// to match.
			bool starweb = (GameStore.Current.GameType == GameStore.GameTypes.StarWeb);

			filterListBox.Items.Clear();
			byOwnerFiltersListBox.Items.Clear();

			GarroVex.Form.CurrentInformationFilter = new CurrentInformationFilter();
			GarroVex.Form.RingFilter = new RingFilter();

			filterListBox.Items.Add(new WorldIndustryFilter());
            filterListBox.Items.Add(new BorderWorldsFilter());
			filterListBox.Items.Add(new ConvertsFilter());
			filterListBox.Items.Add(new FleetsWithCargoFilter());
			filterListBox.Items.Add(new HomeFleetsFilter());
			filterListBox.Items.Add(new NoHomeFleetsFilter());
			filterListBox.Items.Add(new NoConvertsFilter());
			filterListBox.Items.Add(new WorldsNotMappedFilter());
			filterListBox.Items.Add(new WorldsOrFleetsWithArtFilter());
			filterListBox.Items.Add(new WorldsWithConverts());
			filterListBox.Items.Add(new WorldsWithoutConverts());

			filterListBox.Items.Add(new PerimeterAlert());
			filterListBox.Items.Add(new OffenseAlert());
			// StarWeb games get the PBB fleet filter in place of the bulk filter, and the six
			// filters below are added only outside StarWeb.
			if (starweb)
				filterListBox.Items.Add(new FleetsWithPBBFilter());
			else
				filterListBox.Items.Add(new FleetsWithBulkFilter());
			if(!starweb) filterListBox.Items.Add(new FleetsWithBulkOrDunamiumFilter());
			if(!starweb) filterListBox.Items.Add(new FleetsWithBombFilter());
			if(!starweb) filterListBox.Items.Add(new KwillicWorlds());
			if(!starweb) filterListBox.Items.Add(new NonKwillicWorlds());
			if(!starweb) filterListBox.Items.Add(new StripMinableWorlds());
			if(!starweb) filterListBox.Items.Add(new AncientArtComponents());
			byOwnerFiltersListBox.Items.Add(new WorldsByOwner());
			byOwnerFiltersListBox.Items.Add(new FleetsByOwner());
			byOwnerFiltersListBox.Items.Add(new WorldsByConvertOwner());
			byOwnerFiltersListBox.Items.Add(new ArtNotOwnedByOwner());
			byOwnerFiltersListBox.Items.Add(new ArtOwnedByOwner());
			byOwnerFiltersListBox.Items.Add(new WorldsOrFleetsByOwner());
		}
	}
}
