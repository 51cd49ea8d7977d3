-- The document list (PMain): permissions, lookups, the list, its lines and the lines' column captions.
-- Hidden names (bz…/bx… tokens) are served under the token the caller sends or reads.

create function details.get_move_permission_filter_by_namespace(form_namespace text, active_user_id int)
returns table (is_view_only boolean) language sql stable as
$$ select p.is_view_only from details.move_permission p where p.form_namespace = $1 and p.user_id = $2 $$;

-- Family A's twin of the check above (the MAC address is not part of the rule).
create function fn_mebarimt_user_lock(macaddress text, classnamespace text, user_id int) returns boolean language sql stable as
$$ select coalesce((select p.is_view_only from details.move_permission p where p.form_namespace = $2 and p.user_id = $3), false) $$;

create function com.get_com_move_filter_device_id() returns table (store_id int, device_id text, name text) language sql stable as
$$ select d.store_id, d.device_id, d.name from com.move_filter_device d order by d.store_id $$;

-- Read by PMain.SetB.Base.cs (ConfigureGridColumns): the names of pos_move_columns, in order.
create function bx529903880() returns table (bx529909862 text) language sql stable as
$$ select c.name from pos_move_columns c order by c.id $$;

-- One row per document header. A column family A reads (bz…) and its family-B twin (bx…) carry the same value. Paid and
-- the rest as the editor counts them (Manage.ImportsAndPayments.cs RecalcTotals): the lines less the header's cashamount and
-- noncashamount, against the four payments.
create type pos_move_list_row as (full_id text, bz69708009 text, bx529909805 text, bx529909771 text, bx529913039 timestamp, bz69638857 text,
  bx529844100 text, bill_number text, action_type text, state text, cart_id int, amount numeric, bz69638828 numeric,
  bx529844201 numeric, bz69638812 numeric, bx529844185 numeric, bz69715321 numeric, bx529899596 numeric, of_full_id text,
  request_perished_movement_id int, request_transfer_id int, is_locked text, new_device text, is_paid_show boolean,
  ebarimt_id text, ebarimt_number text, ebarimt_msg text, ebarimt_answer text, bz69636951 text, bz69638841 boolean,
  bx529844212 boolean, bz69715408 text, bx529899805 text, bz69665504 boolean, bx529883818 boolean, bz69715422 text,
  bx529899819 text, bz69715814 text, bx529900467 text, bz69715455 text, bz69715376 text, bx529899728 text,
  bx529856352 numeric, bx529911245 int);
create function acctrans_select_place_downloadjournal(datestart timestamp, dateend timestamp, abbrev boolean default false,
  userid int default null, warehouseid int default null, compid int default null, closefilter text default null)
returns setof pos_move_list_row language sql stable as $$
  select d.id, d.id, d.id, d.id, d.movedate, null, null, d.bill_number, d.action_type, null, d.cart_id, d.amt,
    d.card_paid, d.card_paid, d.rest, d.rest, d.amt, d.amt, d.of_full_id, d.request_perished_movement_id,
    d.request_transfer_id, d.is_locked, d.new_device, d.paid, d.ebarimt_id, d.ebarimt_number, d.ebarimt_msg,
    d.ebarimt_answer, d.memo, d.paid, d.paid,
    case when d.is_confirmed then 'bz69715392' end, case when d.is_confirmed then 'bx529899789' end,
    d.is_editable, d.is_editable, d.is_locked, d.is_locked, d.ebarimt_id, d.ebarimt_id, d.ebarimt_msg,
    d.ebarimt_number, d.ebarimt_answer, nullif(d.cash_paid, 0), d.cart_id
  from (select h.*, h.full_id::text as id, a.amt, r.rest, r.rest <= 0 as paid
        from d01posmovehead h
        cross join lateral (select round(coalesce(sum(l.quantity * (l.price - l.discount)), 0), 2) as amt from d02posmoveline l where l.full_id = h.full_id) a
        cross join lateral (select a.amt - h.cashamount - h.noncashamount - h.cash_paid - h.card_paid - h.bank_amount - h.credit_amount as rest) r
        where h.movedate::date between $1::date and $2::date and ($3 or h.is_locked is null)
          and ($5 is null or h.from_wh_id = $5) and ($6 is null or h.tat_emp_id = $6) and ($7 is null or h.action_type = $7)) d
  order by d.movedate, d.full_id
$$;

-- A document's lines, some columns also under the tokens families A and B read.
create view pos_move_line_list as
select l.full_id::text as full_id, l.id as "ID", l.product_id, l.product_name, l.quantity, l.price, l.price - l.discount as real_price,
  round(l.quantity * (l.price - l.discount), 2) as amount, l.price as bz69718189, l.quantity as bz69707927, l.discount as bz69718161,
  l.bx5299038961, l.bx5299038962, l.bx5299038963, l.bx5299038964,
  l.bx5299038965
from d02posmoveline l;

create function bx529907097(bx529911184 text) returns setof pos_move_line_list language sql stable as
$$ select * from pos_move_line_list v where v.full_id = $1 order by v."ID" $$;

-- Family A's lines procedure; the editor (Manage) also sends the creation time, user, warehouse, date and a flag.
create function bz69718237(bz69709106 text, bz69699064 timestamp default null, bz69711724 int default null,
  bz69711102 int default null, bz69712427 timestamp default null, bz69718198 boolean default null)
returns setof pos_move_line_list language sql stable as
$$ select * from pos_move_line_list v where v.full_id = $1 order by v."ID" $$;

-- Family A's list (PMain.ReportLoaders.cs LoadFirstReport, run by the refresh after a delete): the rows of family B's list above, given
-- A's parameters in the order LoadFirstReport sends them, which is the order B's LoadMoveList sends its own.
create function bz69652771(bz69652847 timestamp, bz69726638 timestamp, bz69652825 boolean default false,
  bz69711724 int default null, bz69711102 int default null, bz69675292 int default null, bz69652790 text default null)
returns setof pos_move_list_row language sql stable as $$ select * from acctrans_select_place_downloadjournal($1, $2, $3, $4, $5, $6, $7) $$;
