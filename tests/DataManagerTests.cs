/*
 * Loads two small JSON tables through DataManager.MySetValueFromSimpleJSON into a null array and
 * checks the resulting rows field by field. It covers rounding, lists, unknown keys, missing
 * fields and the different spellings a boolean may take.
 */
using Xunit;

/// <summary>
/// The table loader's rules (DataManager.MySetValueFromSimpleJSON), which every job's data rests on.
/// </summary>
public class DataManagerTests
{
    [Fact]
    public void RowsMapByPropertyNameWithRoundingListsAndStringBooleans()
    {
        JobData[] jobs = null;
        DataManager.MySetValueFromSimpleJSON<JobData>(typeof(JobData), ref jobs,
            "[{\"ID\": 7, \"GiveMoney\": 2.6, \"RateVar1\": 1.5, \"PassAttribute\": \"Drive\", \"HelpSkillList\": [\"1or4\", \"2\"], \"Unknown\": 1}, {\"ID\": 8}]");

        Assert.Equal(2, jobs.Length);
        Assert.Equal(7, jobs[0].ID);
        // GiveMoney comes in as 2.6 and is expected as 3, so a fractional value for an integer
        // field is rounded, not truncated; the second row, with no GiveMoney, keeps 0.
        Assert.Equal(3, jobs[0].GiveMoney);
        Assert.Equal(1.5f, jobs[0].RateVar1);
        Assert.Equal("Drive", jobs[0].PassAttribute);
        Assert.Equal(new[] { "1or4", "2" }, jobs[0].HelpSkillList);
        Assert.Equal(0, jobs[1].GiveMoney);

        AinoTalkData[] talks = null;
        DataManager.MySetValueFromSimpleJSON<AinoTalkData>(typeof(AinoTalkData), ref talks,
            "[{\"ID\": 1, \"IsPlayOneTime\": \"TRUE\"}, {\"ID\": 2, \"IsPlayOneTime\": \"no\"}, {\"ID\": 3, \"IsPlayOneTime\": 1}]");
        // Booleans may arrive as strings or numbers: "TRUE" and 1 read as true, "no" as false.
        Assert.True(talks[0].IsPlayOneTime);
        Assert.False(talks[1].IsPlayOneTime);
        Assert.True(talks[2].IsPlayOneTime);
    }
}
