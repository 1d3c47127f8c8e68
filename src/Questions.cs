using System.Collections.Generic;
using UnityEngine;
using Supersonic;

/// <summary>
/// The question pool. Each line of CN_Questions is one question: its kind (1-7) first, then its
/// columns, tab-separated. An empty column is null, so a question without a fact has fact == null.
/// </summary>
public class Questions : MonoBehaviour
{
	// Four celebrity pictures; celeb1 is the right one.
	public class Question1
	{
		public string question;
		public string celeb1, celeb2, celeb3, celeb4;
		public string fact;
	}

	// One picture, four text answers; answer1 is the right one. Kind 6 (a film still) has the same
	// columns.
	public class Question2
	{
		public string celeb;
		public string question;
		public string answer1, answer2, answer3, answer4;
		public string fact;
	}

	// Nine pictures; celeb1, celeb2 and celeb3 are the right ones.
	public class Question3
	{
		public string question;
		public string celeb1, celeb2, celeb3, celeb4, celeb5, celeb6, celeb7, celeb8, celeb9;
		public string fact;
	}

	// Two pictures, four text answers; answer1 is the right one.
	public class Question4
	{
		public string question;
		public string celeb1, celeb2;
		public string answer1, answer2, answer3, answer4;
		public string fact;
	}

	// Two clue pictures, six picture answers; celeb1 is the right one.
	public class Question5
	{
		public string question;
		public string image1, image2;
		public string celeb1, celeb2, celeb3, celeb4, celeb5, celeb6;
		public string fact;
	}

	// The anagram: a picture, the name to spell and three clues.
	public class Question7
	{
		public string celeb;
		public string answer;
		public string clue1, clue2, clue3;
		public string fact;
	}

	public class QuestionEntry
	{
		public Main.GameType gameType;
		public int numInTypeList;
	}

	private static Questions m_component = null;

	public static Questions comp
	{
		get { return m_component; }
	}

	public Question1[] QuestionType1;
	public Question2[] QuestionType2;
	public Question3[] QuestionType3;
	public Question4[] QuestionType4;
	public Question5[] QuestionType5;
	public Question2[] QuestionType6;
	public Question7[] QuestionType7;

	public QuestionEntry[] AllQuestionList;
	public int[] issueQuestionList;

	void Awake()
	{
		m_component = this;
	}

	public void setupQuestions()
	{
		List<Question1> list1 = new List<Question1>();
		List<Question2> list2 = new List<Question2>();
		List<Question3> list3 = new List<Question3>();
		List<Question4> list4 = new List<Question4>();
		List<Question5> list5 = new List<Question5>();
		List<Question2> list6 = new List<Question2>();
		List<Question7> list7 = new List<Question7>();
		List<QuestionEntry> all = new List<QuestionEntry>();

		string[] lines = TextUtils.Lines(Data.instance.GetText("CN_Questions"));
		foreach (string line in lines)
		{
			string[] c = line.Split('\t');
			for (int i = 0; i < c.Length; i++)
			{
				if (c[i].Length == 0) c[i] = null;
			}
			// Lines that do not start with a kind (blank lines, headers) are not questions.
			int kind;
			if (!int.TryParse(c[0], out kind)) continue;

			QuestionEntry entry = new QuestionEntry();
			entry.gameType = (Main.GameType)(kind - 1);
			switch (kind)
			{
			case 1:
				Question1 q1 = new Question1();
				q1.question = c[1];
				q1.celeb1 = c[2]; q1.celeb2 = c[3]; q1.celeb3 = c[4]; q1.celeb4 = c[5];
				q1.fact = Column(c, 6);
				entry.numInTypeList = list1.Count;
				list1.Add(q1);
				break;
			case 2:
				entry.numInTypeList = list2.Count;
				list2.Add(PictureQuestion(c));
				break;
			case 3:
				Question3 q3 = new Question3();
				q3.question = c[1];
				q3.celeb1 = c[2]; q3.celeb2 = c[3]; q3.celeb3 = c[4];
				q3.celeb4 = c[5]; q3.celeb5 = c[6]; q3.celeb6 = c[7];
				q3.celeb7 = c[8]; q3.celeb8 = c[9]; q3.celeb9 = c[10];
				q3.fact = Column(c, 11);
				entry.numInTypeList = list3.Count;
				list3.Add(q3);
				break;
			case 4:
				Question4 q4 = new Question4();
				q4.question = c[1];
				q4.celeb1 = c[2]; q4.celeb2 = c[3];
				q4.answer1 = c[4]; q4.answer2 = c[5]; q4.answer3 = c[6]; q4.answer4 = c[7];
				q4.fact = Column(c, 8);
				entry.numInTypeList = list4.Count;
				list4.Add(q4);
				break;
			case 5:
				Question5 q5 = new Question5();
				q5.question = c[1];
				q5.image1 = c[2]; q5.image2 = c[3];
				q5.celeb1 = c[4]; q5.celeb2 = c[5]; q5.celeb3 = c[6];
				q5.celeb4 = c[7]; q5.celeb5 = c[8]; q5.celeb6 = c[9];
				q5.fact = Column(c, 10);
				entry.numInTypeList = list5.Count;
				list5.Add(q5);
				break;
			case 6:
				entry.numInTypeList = list6.Count;
				list6.Add(PictureQuestion(c));
				break;
			case 7:
				Question7 q7 = new Question7();
				q7.celeb = c[1];
				q7.answer = c[2];
				q7.clue1 = c[3]; q7.clue2 = c[4]; q7.clue3 = c[5];
				q7.fact = Column(c, 6);
				entry.numInTypeList = list7.Count;
				list7.Add(q7);
				break;
			default:
				continue;
			}
			all.Add(entry);
		}

		QuestionType1 = list1.ToArray();
		QuestionType2 = list2.ToArray();
		QuestionType3 = list3.ToArray();
		QuestionType4 = list4.ToArray();
		QuestionType5 = list5.ToArray();
		QuestionType6 = list6.ToArray();
		QuestionType7 = list7.ToArray();
		AllQuestionList = all.ToArray();
	}

	// A row of kind 2 or 6.
	private static Question2 PictureQuestion(string[] c)
	{
		Question2 q = new Question2();
		q.celeb = c[1];
		q.question = c[2];
		q.answer1 = c[3]; q.answer2 = c[4]; q.answer3 = c[5]; q.answer4 = c[6];
		q.fact = Column(c, 7);
		return q;
	}

	// The fact is the last column; a row may leave it off.
	private static string Column(string[] c, int i)
	{
		return i < c.Length ? c[i] : null;
	}

	/// <summary>
	/// Lays the issues back to back over the pool: 10 questions an issue, 15 for every fifth, so
	/// 550 slots for the 50 issues. Slot i takes question i modulo the pool size.
	/// </summary>
	public void makeIssueList()
	{
		int numSlots = PlayerProgress.MAXISSUES * Main.NUM_QUESTIONS_PER_ISSUE
			+ (PlayerProgress.MAXISSUES / 5) * Main.NUM_EXTRA_QUESTIONS_PER_SPECIAL;
		issueQuestionList = new int[numSlots];
		for (int i = 0; i < numSlots; i++)
		{
			issueQuestionList[i] = i % AllQuestionList.Length;
		}
	}
}
